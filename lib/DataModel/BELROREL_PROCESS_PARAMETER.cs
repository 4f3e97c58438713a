using System.Collections.Generic;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Everything the image processing screen needs for one image: where it comes from, the
    /// study, view and image rows, the technique and the detector data.
    /// </summary>
    public class BELROREL_PROCESS_PARAMETER
    {
        /// <summary>Screen to return to: Exam or Review.</summary>
        public string FromState { get; set; }
        public List<string> ImageFileList { get; set; }
        public BELROREL_WORK Work { get; set; }
        public BELROREL_WORKREF WorkRef { get; set; }
        public BELROREL_LOCAL_IMAGE LocalImage { get; set; }
        public BELROREL_SERIES_IMAGE SeriesImage { get; set; }
        public BELROREL_PROCEDURE_VIEW ProcedureView { get; set; }
        public BELROREL_CURRENT_TECHNICAL CurrentTechnical { get; set; }
        public BELROREL_SOFTWARE_INFO SoftwareInfo { get; set; }
        public BELROREL_PANEL_INFO PanelInfo { get; set; }
        public BELROREL_IMAGE_INFO ImageInfo { get; set; }
        public BELROREL_COLLIMATOR Collimator { get; set; }
        public BELROREL_ROI_PARAM ROI { get; set; }
        public BELROREL_EXI_PARAM EXI { get; set; }
    }
}
