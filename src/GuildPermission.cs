/// <summary>
/// What a guild member may do to other members.
/// </summary>
public class GuildPermission
{
    public bool kickMember;
    public bool setAccessLevel;
}
