using System;
using System.Collections.Generic;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// The queue shown on the waiting-room display.
    /// </summary>
    public class BELROREL_WAITINGROOM_PARAMETER
    {
        public List<BELROREL_WAITINGROOM_PARAMETER_CELL> ParameterList { get; set; }
    }

    /// <summary>
    /// One waiting patient; Order is the 1-based place in the queue.
    /// </summary>
    public class BELROREL_WAITINGROOM_PARAMETER_CELL
    {
        public string Order { get; set; }
        public string PID { get; set; }
        public string PatientName { get; set; }
        public string Sex { get; set; }
        public DateTime BirthDate { get; set; }
        public string Age { get; set; }
        public string StudyDescription { get; set; }
        public string StudyStatus { get; set; }
    }
}
