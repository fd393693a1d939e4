/// <summary>
/// The helper card selection screen is not in this code; the member list hands it the card to
/// show under this key.
/// </summary>
public static class Inventory_HelperSelection_View
{
    public const string OVERRIDEHELPERCARD = "OVERRIDEHELPERCARD";
}
