using System.Collections.Generic;

/// <summary>
/// What the client holds of the player and the game while it runs: Game.runtimeData.
/// </summary>
public class RuntimeData
{
    public User user = new User();
    public List<RuneEssence> sortedRuneEssenceInventory = new List<RuneEssence>();
    public List<Rune> sortedRuneInventory = new List<Rune>();
    public List<Rune> sortedRuneGallery = new List<Rune>();
    public List<Rune> galleryFevers = new List<Rune>();
    public List<Merchandise> merchandises = new List<Merchandise>();
    public PlayerMissionProgressController playerMissionProgress = new PlayerMissionProgressController();
    public CurrentSortingType currentSortingType = new CurrentSortingType();
    public bool hasEnteredGuildMembersView;
    /// <summary>
    /// The guild mission that the members share, while one runs; null otherwise.
    /// </summary>
    public GuildMission sharedGuildMission;
}
