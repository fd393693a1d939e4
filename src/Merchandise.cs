using System.Collections.Generic;
using TOS;

/// <summary>
/// An entry of the shop's merchandise list: what it gives (merchandiseValue: a card's JSON, a skin
/// id), its price in soul, its stock and the names of the items it holds.
/// </summary>
public class Merchandise
{
    public int merchandiseID;
    public bool isWeeklySpecialMerchandise;
    public string merchandiseTitle;
    public RewardType merchandiseType;
    public string merchandiseValue;
    public string requireValue;
    public int remaining;
    public bool canMultiplePurchase;
    public List<string> listOfItemInThisMerchandise = new List<string>();
}
