using System.Collections.Generic;

/// <summary>
/// The player's runes, keyed by id.
/// </summary>
public class RunesInventory
{
    public Dictionary<int, Rune> runes = new Dictionary<int, Rune>();
}
