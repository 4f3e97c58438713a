using System.Collections.Generic;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// What a list screen hands to the exam screen: the studies to examine.
    /// </summary>
    public class BELROREL_EXAM_PARAMETER
    {
        public List<BELROREL_WORK> WorkList { get; set; }
    }
}
