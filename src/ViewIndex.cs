/// <summary>
/// The screens that ViewController switches between.
/// </summary>
public enum ViewIndex
{
    NONE,
    GUILD_MAIN,
    GUILD_MEMBER_LIST,
    ACHIEVEMENT_VIEW,
    INVENTORY_HELPERSELECTION,
    RUNES_HELPERSELECTION,
    SHOP_SOUL_MENU,
    SHOP_PURCHASEMERCHANT_MENU,
}
