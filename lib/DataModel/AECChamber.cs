namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// The three AEC measuring chambers.
    /// </summary>
    public enum AECChamber
    {
        Left,
        Middle,
        Right
    }
}
