namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    /// <summary>
    /// A procedure as the protocol pickers list it (built from a Procedure, not read from a file).
    /// </summary>
    public class NameDescription
    {
        public string strName;
        public string strOtherName;
        public string strDescription;
        public string strProcedureCode;
        public string strProcedureType;
        public string Type;
    }

    /// <summary>
    /// A body part as the pickers list it: its name and the text shown for it.
    /// </summary>
    public class BodyDescription
    {
        public string strName;
        public string strDescription;
    }
}
