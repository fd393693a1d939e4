/// <summary>
/// The sort type that each sorted screen was last shown with.
/// </summary>
public class CurrentSortingType
{
    public SortType guildMemberList;
}
