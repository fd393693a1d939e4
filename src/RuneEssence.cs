using System;

/// <summary>
/// A rune essence in the player's inventory. Those with a craftId above 0 are not listed.
/// </summary>
public class RuneEssence
{
    public int genusId;
    public int craftId;
    public int rare;
    public DateTime created;
    public int sellCoin;
    public bool bookmark;
    public RuneEssenceSkill skill = new RuneEssenceSkill();
}
