namespace TOS
{
    /// <summary>
    /// The sound effects that the menus play.
    /// </summary>
    public enum SfxId
    {
        MENUOPTION_CLICK,
        BACK_PRESS,
    }
}
