/// <summary>
/// The guild settings: the committee's size, the level a guild creator (and a committee member)
/// needs, and whether the member list offers event point sorting.
/// </summary>
public class GuildSetting
{
    public class Requirement
    {
        public int level = 30;
    }

    public int maximumSubLeader = 3;
    public Requirement CreateRequirement = new Requirement();
    public bool showEventPointSorting = true;
}
