/// <summary>
/// Kinds of rune, compared as enums by the rune sorts.
/// </summary>
public enum RuneType
{
    NORMAL,
    ATTACK,
    DEFENSE,
    SUPPORT,
}

public enum RaceType
{
    HUMAN,
    BEAST,
    ELF,
    DRAGON,
    DEMON,
    GOD,
}

public enum FeverSkillType
{
    NONE,
    ATTACK,
    DEFENSE,
    RECOVER,
}
