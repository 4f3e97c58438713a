namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Exposure indices of the last image.
    /// </summary>
    public class BELROREL_EXI_PARAM
    {
        public float StandardEXI { get; set; }
        public float ReferenceEXI { get; set; }
    }
}
