namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// An archive (PACS) node to send to.
    /// </summary>
    public class BELROREL_PACS_ENTITY
    {
        public string strHostIP { get; set; }
        public string strHostPort { get; set; }
        public string strCallingAETitle { get; set; }
        public string strDescription { get; set; }
    }
}
