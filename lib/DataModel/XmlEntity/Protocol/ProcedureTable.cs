/*
 * Holds the procedures and print styles read from the procedure file and answers lookups over
 * them. Every procedure query walks EnabledProcedures, which skips null entries and those disabled
 * by Enable, and compares text with Same: both sides trimmed, case ignored, and a null on either
 * side never matches. Select turns the matching procedures into NameDescription rows in file
 * order, and the body-part list drops repeats by the same rule. Print-style lookups do not look at
 * Enable. Same and IsTrue are also used by the profile, view and technique tables.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    // conf/Procedure.xml
    /// <summary>
    /// The exam procedures (protocols) and the film print styles they refer to.
    /// </summary>
    public class ProcedureTable
    {
        public Procedures procedures;

        [XmlArray("printStyles")]
        [XmlArrayItem("printStyle")]
        public PrintStyle[] printStyles;

        public ProcedureTable()
        {
            // Starting with empty collections lets a table built in code be queried at once; the
            // lookups still check for null because these public fields can be set to null.
            procedures = new Procedures();
            printStyles = new PrintStyle[0];
        }

        /// <summary>
        /// The enabled procedure with this code (trimmed, case ignored), or null.
        /// </summary>
        public Procedure this[string procedureCode]
        {
            get { return GetProcedureByCode(procedureCode); }
        }

        public Procedure GetProcedureByCode(string procedureCode)
        {
            // Without this guard an empty code would match a procedure whose code is blank or only
            // spaces, since Same trims both to "".
            if (string.IsNullOrEmpty(procedureCode))
                return null;

            foreach (Procedure p in EnabledProcedures())
            {
                // The first match in file order wins, so a later procedure with the same code is
                // never found.
                if (Same(p.ProcedureCode, procedureCode))
                    return p;
            }
            return null;
        }

        /// <summary>
        /// The child view ids of the procedure with this code, in file order; empty when there is
        /// no such procedure.
        /// </summary>
        public List<string> GetViewIDArrayByCode(string procedureCode)
        {
            List<string> result = new List<string>();
            Procedure p = GetProcedureByCode(procedureCode);
            // An empty list, never null, comes back for a missing procedure, so callers can loop
            // over the result directly.
            if (p == null || p.viewSets == null || p.viewSets.ChildViews == null)
                return result;

            foreach (ChildView cv in p.viewSets.ChildViews)
            {
                // Only null entries and empty text are dropped; text of only spaces is kept
                // untrimmed.
                if (cv != null && !string.IsNullOrEmpty(cv.Text))
                    result.Add(cv.Text);
            }
            return result;
        }

        /// <summary>
        /// The body parts that enabled procedures name, each once, in file order.
        /// </summary>
        public List<BodyDescription> GetBodyPart()
        {
            List<BodyDescription> result = new List<BodyDescription>();
            foreach (Procedure p in EnabledProcedures())
            {
                // Exists compares with Same against the trimmed names already stored, so "Chest"
                // and " CHEST " count as one and the first spelling seen is kept.
                if (string.IsNullOrEmpty(p.BodyPart) || result.Exists(b => Same(b.strName, p.BodyPart)))
                    continue;
                result.Add(new BodyDescription { strName = p.BodyPart.Trim(), strDescription = p.BodyPart.Trim() });
            }
            return result;
        }

        public List<NameDescription> GetProcedureByBodyPart(string bodyPart)
        {
            // A null body part matches nothing, because Same is false when either side is null.
            return Select(p => Same(p.BodyPart, bodyPart));
        }

        public List<NameDescription> GetOftenUsedProcedures()
        {
            // Only the text TRUE, in any case and with spaces around it, marks a procedure as
            // often used.
            return Select(p => IsTrue(p.OftenUsed));
        }

        public List<NameDescription> GetStitchProcedures()
        {
            return Select(p => Same(p.ProcedureType, "STITCH"));
        }

        public List<NameDescription> GetQCProcedures()
        {
            return Select(p => Same(p.ProcedureType, "QC"));
        }

        public List<NameDescription> GetDualEnergyProcedures()
        {
            return Select(p => Same(p.ProcedureType, "DUAL ENERGY"));
        }

        /// <summary>
        /// The print style with this id (trimmed, case ignored), or null.
        /// </summary>
        public PrintStyle GetPrintStyleByPrintStyleID(string printStyleId)
        {
            // Unlike procedures, print styles have no Enable flag, so every non-null style can be
            // found.
            if (printStyles == null || string.IsNullOrEmpty(printStyleId))
                return null;

            foreach (PrintStyle ps in printStyles)
            {
                if (ps != null && Same(ps.PrintStyleID, printStyleId))
                    return ps;
            }
            return null;
        }

        #region Helpers
        /// <summary>
        /// Deferred iterator: each call reads the procedures array afresh, so entries replaced
        /// between calls are seen.
        /// </summary>
        private IEnumerable<Procedure> EnabledProcedures()
        {
            if (procedures == null || procedures.procedure == null)
                yield break;

            foreach (Procedure p in procedures.procedure)
            {
                if (p != null && p.IsEnabled)
                    yield return p;
            }
        }

        private List<NameDescription> Select(Predicate<Procedure> match)
        {
            List<NameDescription> result = new List<NameDescription>();
            foreach (Procedure p in EnabledProcedures())
            {
                if (match(p))
                    result.Add(p.ToDescription());
            }
            return result;
        }

        /// <summary>
        /// Example: Same(" qc ", "QC") is true, while Same(null, null) is false.
        /// </summary>
        internal static bool Same(string a, string b)
        {
            return a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsTrue(string s)
        {
            return Same(s, "TRUE");
        }
        #endregion
    }

    /// <summary>
    /// &lt;procedures&gt;&lt;procedure .../&gt;...&lt;/procedures&gt;
    /// </summary>
    public class Procedures
    {
        [XmlElement("procedure")]
        public Procedure[] procedure;

        public Procedures()
        {
            procedure = new Procedure[0];
        }
    }

    /// <summary>
    /// One film layout: orientation (PORTRAIT or LANDSCAPE) and the composer's layout format.
    /// </summary>
    public class PrintStyle
    {
        [XmlAttribute]
        public string PrintStyleID;

        [XmlAttribute]
        public string FilmOrientation;

        [XmlAttribute]
        public string PrintFormat;
    }
}
