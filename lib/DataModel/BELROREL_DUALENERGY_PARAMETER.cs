using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// What the dual-energy program gets and returns: the study, the view and the high- and
    /// low-energy images.
    /// </summary>
    public class BELROREL_DUALENERGY_PARAMETER
    {
        public BELROREL_WORK Work { get; set; }
        public BELROREL_PROCEDURE_VIEW ProcedureView { get; set; }
        public string HighImageFile { get; set; }
        public string LowImageFile { get; set; }
    }
}
