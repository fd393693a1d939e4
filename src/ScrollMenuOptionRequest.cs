using SoftEngine.Extension;

/// <summary>
/// A player's row in the friend request dialog: the name and the level.
/// </summary>
public class ScrollMenuOptionRequest : ScrollMenuOption
{
    public TextContent name_TC;
    public TextContent level_TC;

    public void Init(Helper helper)
    {
        name_TC.Text = helper.name;
        level_TC.Text = Locale.t("LABEL_LEVEL", "@level", helper.level);
    }
}
