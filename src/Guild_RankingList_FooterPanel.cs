using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panel under a guild ranking list: the player's own place and figure under the current
/// sort, and a button that scrolls to the player's row.
/// </summary>
public class Guild_RankingList_FooterPanel : MonoBehaviour
{
    public TextContent rank_TC;
    public TextContent figure_TC;
    public Button myRank_Btn;

    public void Setup(SortType type, List<Helper> members, VoidDelegate onGoToMyRank)
    {
        int index = members.FindIndex(member => member.uid == Game.runtimeData.user.uid);
        rank_TC.Text = index < 0 ? Locale.t("LABEL_NOT_RANKED") : Locale.t("LABEL_RANK", "@rank", index + 1);
        figure_TC.Text = index < 0 ? "" : Common.GetGuildMemberFigure(members[index], type);
        myRank_Btn.onTap = onGoToMyRank;
    }

    public void MoveToY(float y)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
    }

    public void OnEnter(Action onComplete)
    {
        gameObject.SetActive(true);
        if (onComplete != null)
            onComplete();
    }

    public void OnExit(Action onComplete)
    {
        gameObject.SetActive(false);
        if (onComplete != null)
            onComplete();
    }
}
