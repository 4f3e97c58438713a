using System.Collections.Generic;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// What the exam or review screen hands to the stitch screen.
    /// </summary>
    public class BELROREL_STITCH_PARAMETER
    {
        /// <summary>Screen to return to: Exam or Review.</summary>
        public string FromState { get; set; }
        public BELROREL_WORK Work { get; set; }
        public List<string> ImageFileList { get; set; }
    }
}
