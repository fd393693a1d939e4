using System.Collections.Generic;

/// <summary>
/// The player's own data.
/// </summary>
public class User
{
    public int uid;
    public bool isGuildLeader;
    public int friendsCapacity;
    public int totalFriends;
    public int soul;
    public int currentStamina;
    public int maxStamina;
    public int currentMultiplayStamina;
    public int maxMultiplayStamina;
    /// <summary>
    /// The ids of the player's cards.
    /// </summary>
    public List<int> cardIds = new List<int>();
    public Guild guild = new Guild();
    public GuildPermission guildPermission = new GuildPermission();
    public RunesInventory runesInventory = new RunesInventory();
    public RuneEssenceInventory runesEssenceInventory = new RuneEssenceInventory();
}
