using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    // conf/<user folder>/Profile.xml (the folder is the user's Location in Profiles.xml)
    /// <summary>
    /// One user's profile: which views are enabled on which workstation, and each workstation's
    /// technique and image-processing files (in the same folder).
    /// </summary>
    public class UserProfile
    {
        public UserProfileViews views;

        public UserProfileWorkstations workstations;

        public UserProfile()
        {
            views = new UserProfileViews();
            workstations = new UserProfileWorkstations();
        }
    }

    /// <summary>
    /// &lt;views&gt;&lt;view ViewID="..." Enable="TRUE" Workstation="..." /&gt;...&lt;/views&gt;
    /// </summary>
    public class UserProfileViews
    {
        [XmlElement("view")]
        public UserProfileView[] data;

        public UserProfileViews()
        {
            data = new UserProfileView[0];
        }

        /// <summary>
        /// The entry of the view with this id (trimmed, case ignored), or null.
        /// </summary>
        public UserProfileView this[string viewId]
        {
            get
            {
                if (data == null)
                    return null;

                foreach (UserProfileView v in data)
                {
                    if (v != null && ProcedureTable.Same(v.ViewID, viewId))
                        return v;
                }
                return null;
            }
        }
    }

    public class UserProfileView
    {
        [XmlAttribute]
        public string ViewID;

        [XmlAttribute]
        public string Enable;

        [XmlAttribute]
        public string Workstation;
    }

    /// <summary>
    /// &lt;workstations&gt;&lt;workstation WorkstationName="..." TechnicalParaFile="..." ImgProcParaFile="..." /&gt;...
    /// </summary>
    public class UserProfileWorkstations
    {
        [XmlElement("workstation")]
        public UserProfileWorkstation[] data;

        public UserProfileWorkstations()
        {
            data = new UserProfileWorkstation[0];
        }
    }

    public class UserProfileWorkstation
    {
        [XmlAttribute]
        public string WorkstationName;

        [XmlAttribute]
        public string TechnicalParaFile;

        [XmlAttribute]
        public string ImgProcParaFile;
    }
}
