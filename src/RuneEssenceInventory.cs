using System.Collections.Generic;

/// <summary>
/// The player's rune essences, keyed by id.
/// </summary>
public class RuneEssenceInventory
{
    public Dictionary<int, RuneEssence> inventory = new Dictionary<int, RuneEssence>();
}
