/// <summary>
/// A member's figures in the guild. nonRootScore is the event score that the member shares with
/// the guild.
/// </summary>
public class GuildMemberRecord
{
    public int nonRootScore;
    public int donateCoin;
    public int eventPoint;
    public int warCompleted;
}
