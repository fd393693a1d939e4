namespace TOS
{
    /// <summary>
    /// What a merchandise or a reward gives.
    /// </summary>
    public enum RewardType
    {
        CARD,
        MONSTER_SKIN,
        INVENTORY,
        RECOVERY,
        MULTIPLAY_STAMINA,
        ARENA_STAMINA,
        COIN,
    }
}
