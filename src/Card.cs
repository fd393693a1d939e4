/// <summary>
/// A monster card: a helper's card, with the figures that the friend and contact sorts read, or a
/// card that the shop shows.
/// </summary>
public class Card
{
    public int monsterId;
    public int attribute;
    public int level;
    public int attack;
    public int hp;
    public int recover;
    public int skillLevel;
    public int exp;
    public int refineLevel;
    public int skinId;

    public Card()
    {
    }

    public Card(int monsterId, int level, int skillLevel, int exp, int refineLevel, int skinId)
    {
        this.monsterId = monsterId;
        this.level = level;
        this.skillLevel = skillLevel;
        this.exp = exp;
        this.refineLevel = refineLevel;
        this.skinId = skinId;
    }

    /// <summary>
    /// A copy of a card that ObjectParser read.
    /// </summary>
    public Card(Card parsed) : this(parsed.monsterId, parsed.level, parsed.skillLevel, parsed.exp, parsed.refineLevel, parsed.skinId)
    {
        attribute = parsed.attribute;
        attack = parsed.attack;
        hp = parsed.hp;
        recover = parsed.recover;
    }
}
