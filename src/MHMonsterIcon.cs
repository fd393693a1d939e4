/// <summary>
/// A monster's icon; SpriteView is how its sprite is shown.
/// </summary>
public class MHMonsterIcon
{
    public enum SpriteView
    {
    }
}
