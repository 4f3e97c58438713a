using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    // conf/Profiles.xml
    /// <summary>
    /// The users' profiles: &lt;Profiles&gt;&lt;profile Key="userid" Location="folder" .../&gt;...
    /// </summary>
    public class Profiles
    {
        [XmlElement("profile")]
        public Profile[] data;

        public Profiles()
        {
            data = new Profile[0];
        }

        /// <summary>
        /// The profile whose Key is this user id (trimmed, case ignored), or null.
        /// </summary>
        public Profile this[string key]
        {
            get
            {
                if (data == null)
                    return null;

                foreach (Profile p in data)
                {
                    if (p != null && ProcedureTable.Same(p.Key, key))
                        return p;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// A user's profile entry; Location is the profile's folder under conf/.
    /// </summary>
    public class Profile
    {
        [XmlAttribute]
        public string Key;

        [XmlAttribute]
        public string ProfileID;

        [XmlAttribute]
        public string ProfileName;

        [XmlAttribute]
        public string Location;
    }
}
