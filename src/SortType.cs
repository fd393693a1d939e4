/// <summary>
/// The orders that the sorted lists and the sorting menus offer.
/// </summary>
public enum SortType
{
    ID,
    NEW_GET,
    RARITY,
    SELL_COIN,
    FAVOUR,
    SKILL,
    MODE,
    ATTRIBUTE,
    RACE,
    ATTACK,
    HP,
    RECOVER,
    LEVEL,
    LAST_ONLINE,
    MAILBOX_FRIENDS_FIRST,
    MAILBOX_GUILD_MEMBERS_FIRST,
    MERCHANDISE_WEEKLY_SPECIAL_FIRST,
    DONATE_COIN,
    GUILD_EVENT_POINT,
    GUILD_WAR_COMPLETED,
}

/// <summary>
/// The screen that a sorted inventory list is built for.
/// </summary>
public enum SortCardsFor
{
    INVENTORY,
    SELL,
    LEVEL_UP,
    EMBED,
    SET_TEAM,
    SET_HELPER,
}
