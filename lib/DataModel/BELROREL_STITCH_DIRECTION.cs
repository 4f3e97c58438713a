namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Order of the stitch images: head to foot (A2Z) or foot to head (Z2A).
    /// </summary>
    public enum BELROREL_STITCH_DIRECTION
    {
        A2Z = 0,
        Z2A = 1
    }
}
