/*
 * Sorts three works with Reverser comparers built from a property name and a direction: a text
 * property in both directions with a null name first when ascending, a date property by its value,
 * and an unknown property name, which throws ArgumentException from the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Xunit;

namespace Belrorel.Tests.CommonLib
{
    public class ReverserTests
    {
        [Fact]
        public void SortsByTheNamedPropertyInEitherDirection()
        {
            List<BELROREL_WORK> works = new List<BELROREL_WORK>
            {
                new BELROREL_WORK { StudyID = "B", PatientName = "MILLER", AdmittingTime = new DateTime(2024, 1, 3) },
                new BELROREL_WORK { StudyID = "A", PatientName = null, AdmittingTime = new DateTime(2024, 1, 1) },
                new BELROREL_WORK { StudyID = "C", PatientName = "ADAMS", AdmittingTime = new DateTime(2024, 1, 2) }
            };

            // Text, as the waiting room sorts by its configured field; an empty value first.
            works.Sort(new Reverser<BELROREL_WORK>(typeof(BELROREL_WORK), "PatientName", ReverserInfo.Direction.Ascending));
            Assert.Equal(new[] { "A", "C", "B" }, works.Select(w => w.StudyID).ToArray());
            // Descending is the exact reverse of ascending, so the null name moves to the end.
            works.Sort(new Reverser<BELROREL_WORK>(typeof(BELROREL_WORK), "PatientName", ReverserInfo.Direction.Descending));
            Assert.Equal(new[] { "B", "C", "A" }, works.Select(w => w.StudyID).ToArray());

            // Other values compare as their own type (dates by time, not by text).
            works.Sort(new Reverser<BELROREL_WORK>(typeof(BELROREL_WORK), "AdmittingTime", ReverserInfo.Direction.Descending));
            // By time descending: 3 January (B), 2 January (C), 1 January (A).
            Assert.Equal(new[] { "B", "C", "A" }, works.Select(w => w.StudyID).ToArray());

            // Fails while building the comparer, before any sort runs.
            Assert.Throws<ArgumentException>(() => new Reverser<BELROREL_WORK>(typeof(BELROREL_WORK), "NoSuchField", ReverserInfo.Direction.Ascending));
        }
    }
}
