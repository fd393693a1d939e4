using System;

/// <summary>
/// A rune in the player's inventory or the gallery, with the keys that the rune sorts read.
/// </summary>
public class Rune
{
    public int feverId;
    public RuneType runeType;
    public RaceType raceType;
    public int star;
    public int elementId;
    public DateTime created;
    public int sellCoin;
    public bool isHelper;
    public bool isGuildHelper;
    public bool inDeck;
    public bool inUse;
    public bool bookmark;

    public int RuneTypeSortIndex { get; set; }
}
