/// <summary>
/// A mission that the guild's members share.
/// </summary>
public class GuildMission
{
    public int missionId;
}
