/// <summary>
/// An entry of the shop's merchandise list.
/// </summary>
public class Merchandise
{
    public int merchandiseID;
    public bool isWeeklySpecialMerchandise;
}
