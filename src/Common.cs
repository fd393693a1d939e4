using System;

/// <summary>
/// Helpers that the screens share.
/// </summary>
public static class Common
{
    public static DateTime UtcNow { get { return DateTime.UtcNow; } }

    public static string GetSortingTypeName(SortType type)
    {
        return Locale.t("SORT_" + type);
    }

    /// <summary>
    /// The figure that a guild member is sorted by under the given type, as shown beside the
    /// member; LAST_ONLINE, and any type without a figure, shows the last login.
    /// </summary>
    public static string GetGuildMemberFigure(Helper member, SortType type)
    {
        switch (type)
        {
            case SortType.DONATE_COIN: return member.guild.donateCoin.ToString();
            case SortType.GUILD_EVENT_POINT: return member.guild.eventPoint.ToString();
            case SortType.GUILD_WAR_COMPLETED: return member.guild.warCompleted.ToString();
            case SortType.ATTRIBUTE: return Locale.t("ATTRIBUTE_" + member.helperCard.attribute);
            default: return member.lastlogin.ToString("yyyy-MM-dd HH:mm");
        }
    }
}
