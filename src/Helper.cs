using System;

/// <summary>
/// Another player as shown in the friend, contact and guild lists, with the card they lend.
/// </summary>
public class Helper
{
    public int uid;
    public string name;
    public int level;
    public bool isSelf;
    public bool isGuildLeader;
    public bool isGuildCommittee;
    public bool isGuildFounder;
    public bool haveAchievement;
    public int friendsCapacity;
    public int totalFriends;
    public GuildPermission guildPermission = new GuildPermission();
    public GuildMemberRecord guild = new GuildMemberRecord();
    public Rune helperRune;
    public DateTime lastlogin;
    public bool isRealBuddy;
    public bool isFriend;
    public bool isSameGuild;
    public Card helperCard = new Card();
}
