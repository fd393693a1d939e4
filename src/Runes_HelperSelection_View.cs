/// <summary>
/// The helper rune selection screen is not in this code; the member list hands it the rune to
/// show under this key.
/// </summary>
public static class Runes_HelperSelection_View
{
    public const string OVERRIDEHELPERRUNE = "OVERRIDEHELPERRUNE";
}
