/// <summary>
/// The kinds of object that the sorting prompt's filter can apply to.
/// </summary>
public class FilterObject
{
    public enum Type
    {
        CARD,
    }
}
