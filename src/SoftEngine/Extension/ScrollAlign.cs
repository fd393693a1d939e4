namespace SoftEngine.Extension
{
    /// <summary>
    /// Where a list lines its rows up.
    /// </summary>
    public enum ScrollAlign
    {
        LEFT,
        CENTER,
    }
}
