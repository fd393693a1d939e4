using System;
using System.Collections.Generic;

/// <summary>
/// The sorting prompt: Setup gives it the options, Prompt shows them as buttons. Choosing one runs
/// it, then the prompt's confirm action.
/// </summary>
public static class SortingOptions
{
    public class Option
    {
        public string name;
        public Action action;

        public Option(string name, Action action)
        {
            this.name = name;
            this.action = action;
        }
    }

    static List<Option> _options = new List<Option>();

    public static void Setup(List<Option> options)
    {
        _options = options;
    }

    /// <summary>
    /// The filter part (showFilter, for objects of filterType) is not in this code; the sort
    /// options are shown alone.
    /// </summary>
    public static void Prompt(bool showFilter, Action onConfirm, Action onCancel, FilterObject.Type filterType)
    {
        var builder = new DialogBuilder();
        builder.SetTitle(Locale.t("LABEL_SORT"));
        foreach (var option in _options)
        {
            var chosen = option;
            builder.AddButton(chosen.name, () =>
            {
                chosen.action();
                onConfirm();
            });
        }
        builder.AddButton(Locale.t("LABEL_CANCEL"), onCancel);
        builder.Show();
    }
}
