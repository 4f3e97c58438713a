using System.Collections.Generic;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// What a screen hands to review, print or export: the studies and their image files.
    /// </summary>
    public class BELROREL_OUTPUT_PARAMETER
    {
        public List<BELROREL_WORK> WorkList { get; set; }
        public List<string> ImageFileList { get; set; }
    }
}
