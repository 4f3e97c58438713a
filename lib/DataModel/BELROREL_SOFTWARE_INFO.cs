namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Maker, model and software version written into the images.
    /// </summary>
    public class BELROREL_SOFTWARE_INFO
    {
        public string strManufacturer { get; set; }
        public string strManufacturerModelName { get; set; }
        public string strSoftwareVersion { get; set; }
    }
}
