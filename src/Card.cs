/// <summary>
/// A monster card: a helper's card, with the figures that the friend and contact sorts read.
/// </summary>
public class Card
{
    public int monsterId;
    public int attribute;
    public int level;
    public int attack;
    public int hp;
    public int recover;
}
