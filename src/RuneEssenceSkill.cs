/// <summary>
/// The skill of a rune essence: the essence sorts break ties on its fever skill type, then its
/// skill type.
/// </summary>
public class RuneEssenceSkill
{
    public FeverSkillType feverSkillType;
    public int skillType;
}
