using System;
using System.Collections.Generic;
using ResourcesManager;
using UnityEngine;

/// <summary>
/// The prompt over a player's card: the player's name and level, the card's icon and one button
/// per option. An option closes the prompt before it runs, unless it was made to keep it open. The
/// back key closes it and runs nothing.
/// </summary>
public static class CardOptions_View
{
    public class Option
    {
        public string label;
        public Action action;
        public bool closePrompt;

        public Option(string label, Action action, bool closePrompt = true)
        {
            this.label = label;
            this.action = action;
            this.closePrompt = closePrompt;
        }
    }

    /// <summary>
    /// The icon of the card that the prompt shows.
    /// </summary>
    public static CardIcon cardIcon;

    public static void PromptHelperInfo(Helper helper, List<Option> options)
    {
        var prompt = PrefabLoader.Load<DialogBuilder.Dialog>(PrefabLoader.ID.Dialog_Prefab);
        prompt.title_TC.Text = helper.name;
        prompt.message_TC.Text = Locale.t("LABEL_LEVEL", "@level", helper.level);
        cardIcon = CardIcon.Create(helper.helperCard, prompt.transform);
        SoftEngine.ViewController.Overlay(prompt.gameObject, () => UnityEngine.Object.Destroy(prompt.gameObject));
        for (int i = 0; i < options.Count; i++)
        {
            Option option = options[i];
            var button = PrefabLoader.Load<Button>(PrefabLoader.ID.Button_Prefab, prompt.buttonContainer_T, new Vector3(0f, -i * 80f, 0f));
            button.GetComponentInChildren<TextContent>().Text = option.label;
            button.onTap = () =>
            {
                if (option.closePrompt)
                    UnityEngine.Object.Destroy(prompt.gameObject);
                option.action();
            };
        }
    }
}
