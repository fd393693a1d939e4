/// <summary>
/// The player's own data.
/// </summary>
public class User
{
    public int uid;
    public bool isGuildLeader;
    public int friendsCapacity;
    public int totalFriends;
    public Guild guild = new Guild();
    public GuildPermission guildPremession = new GuildPermission();
    public RunesInventory runesInventory = new RunesInventory();
    public RuneEssenceInventory runesEssenceInventory = new RuneEssenceInventory();
}
