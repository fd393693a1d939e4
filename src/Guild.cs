using System.Collections.Generic;

/// <summary>
/// The player's guild: its members, its size and the uids of its committee (the sub-leaders).
/// </summary>
public class Guild
{
    public enum AccessLevel
    {
        MEMBER,
        SUB_LEADER,
    }

    public List<Helper> members = new List<Helper>();
    public int maxMember;
    public List<int> committeeUids = new List<int>();
}
