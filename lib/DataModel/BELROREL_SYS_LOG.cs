namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// One entry of the system log, in the fields of its XML message.
    /// </summary>
    public class BELROREL_SYS_LOG
    {
        public string Logger { get; set; }
        public string Level { get; set; }
        public string Category { get; set; }
        public string TimeStamp { get; set; }
        public string LogNumber { get; set; }
        public string APId { get; set; }
        public string ThreadId { get; set; }
        public string LogText { get; set; }
    }
}
