using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    // conf/View.xml
    /// <summary>
    /// The exam views: &lt;ViewTable&gt;&lt;view ViewID="..." .../&gt;...&lt;/ViewTable&gt;. A view is
    /// offered only while its Visible is "TRUE" (ConfigManager.View sets it from the user's
    /// profile).
    /// </summary>
    public class ViewTable
    {
        [XmlElement("view")]
        public Views[] views;

        public ViewTable()
        {
            views = new Views[0];
        }

        /// <summary>
        /// The visible view with this id (trimmed, case ignored), or null.
        /// </summary>
        public Views this[string viewId]
        {
            get
            {
                Views v = GetViewsByViewID(viewId);
                return v != null && v.IsVisible ? v : null;
            }
        }

        /// <summary>
        /// The view with this id whether visible or not, or null.
        /// </summary>
        public Views GetViewsByViewID(string viewId)
        {
            if (views == null || string.IsNullOrEmpty(viewId))
                return null;

            foreach (Views v in views)
            {
                if (v != null && ProcedureTable.Same(v.ViewID, viewId))
                    return v;
            }
            return null;
        }

        /// <summary>
        /// The visible views with these ids, in the order of the ids; unknown ids are skipped.
        /// </summary>
        public List<Views> GetViewsByViewIDArray(string[] viewIds)
        {
            List<Views> result = new List<Views>();
            if (viewIds == null)
                return result;

            foreach (string id in viewIds)
            {
                Views v = this[id];
                if (v != null)
                    result.Add(v);
            }
            return result;
        }

        public List<Views> GetViewsByBodyPart(string bodyPart)
        {
            return VisibleViews().FindAll(v => ProcedureTable.Same(v.BodyPartExamined, bodyPart));
        }

        public List<Views> GetOftenUsedViews()
        {
            return VisibleViews().FindAll(v => ProcedureTable.IsTrue(v.OftenUsed));
        }

        /// <summary>
        /// The body parts of the visible views, each once, in file order.
        /// </summary>
        public List<BodyDescription> GetBodyPartExamined()
        {
            List<BodyDescription> result = new List<BodyDescription>();
            foreach (Views v in VisibleViews())
            {
                if (string.IsNullOrEmpty(v.BodyPartExamined) || result.Exists(b => ProcedureTable.Same(b.strName, v.BodyPartExamined)))
                    continue;
                result.Add(new BodyDescription { strName = v.BodyPartExamined.Trim(), strDescription = v.BodyPartExamined.Trim() });
            }
            return result;
        }

        private List<Views> VisibleViews()
        {
            List<Views> result = new List<Views>();
            if (views == null)
                return result;

            foreach (Views v in views)
            {
                if (v != null && v.IsVisible)
                    result.Add(v);
            }
            return result;
        }
    }

    /// <summary>
    /// One exam view of View.xml with its image and acquisition defaults.
    /// </summary>
    public class Views
    {
        [XmlAttribute]
        public string ViewID;

        [XmlAttribute]
        public string ViewDescription;

        [XmlAttribute]
        public string BodyPartExamined;

        [XmlAttribute]
        public string AnatomicRegion;

        [XmlAttribute]
        public string ViewPosition;

        [XmlAttribute]
        public string ViewIconName;

        [XmlAttribute]
        public string ImageLaterality;

        [XmlAttribute]
        public string ImageRotate;

        [XmlAttribute]
        public string ImageHorizontalFlip;

        [XmlAttribute]
        public string CollimatorSize;

        [XmlAttribute]
        public string CollimatorFilter;

        /// <summary>The coach picture shown for the view, relative to the program folder.</summary>
        [XmlAttribute]
        public string ViewCoachName;

        [XmlAttribute]
        public string LabelPosition;

        [XmlAttribute]
        public string LabelStyle;

        [XmlAttribute]
        public string PatientOrientationRow;

        [XmlAttribute]
        public string PatientOrientationColumn;

        [XmlAttribute]
        public string StandPos;

        [XmlAttribute]
        public string WorkStation;

        [XmlAttribute]
        public string OftenUsed;

        [XmlAttribute]
        public string Visible;

        internal bool IsVisible
        {
            get { return ProcedureTable.IsTrue(Visible); }
        }
    }
}
