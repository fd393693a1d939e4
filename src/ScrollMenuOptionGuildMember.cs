using SoftEngine.Extension;

/// <summary>
/// A guild member's row: the name, the level and the figure of the current sort.
/// </summary>
public class ScrollMenuOptionGuildMember : ScrollMenuOption
{
    public TextContent name_TC;
    public TextContent level_TC;
    public TextContent figure_TC;

    public override void SetData(object data)
    {
        base.SetData(data);
        Init((Helper)data);
    }

    public void Init(Helper member)
    {
        name_TC.Text = member.name;
        level_TC.Text = Locale.t("LABEL_LEVEL", "@level", member.level);
        figure_TC.Text = Common.GetGuildMemberFigure(member, Game.runtimeData.currentSortingType.guildMemberList);
    }
}
