/*
 * Registers patients through PatientAgent the way the entry screen does, and checks its input
 * rules. The constructor sets up a fresh database, the configuration and the manager's profile,
 * which supplies the views that each procedure code expands to. Registration turns a list of
 * procedures into one study per code, each with its own study UID and views. The remaining tests
 * cover converting between ages and birth dates, per-character and length checks, and name parts
 * joined with carets. The checks raise exceptions that carry the bad character or the overshoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Xunit;

namespace Belrorel.Tests.Workflow
{
    /// <summary>
    /// New-patient registration and its input rules, through PatientAgent as the screen calls it.
    /// </summary>
    public class PatientAgentTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own agent and
        /// database.
        /// </summary>
        private readonly PatientAgent m_Agent;

        public PatientAgentTests()
        {
            TestEnvironment.Reset();
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            // Logged on as the default manager account and its profile loaded, as the start does;
            // the profile makes the configured views available.
            WorkFlow.Instance.CurrentUser = new BELROREL_USER { Userid = "mgr", Username = "mgr", Userlevel = "M" };
            Assert.True(ConfigManager.InitProfile());
            m_Agent = new PatientAgent();
        }

        [Fact]
        public void RegistersANewPatientAsOneStudyPerProcedureWithItsViews()
        {
            BELROREL_WORK work = new BELROREL_WORK
            {
                PatientID = "P100",
                PatientName = m_Agent.AssembleFullPatientName("John", "", "Doe"),
                PatientSex = "M",
                PatientDOB = m_Agent.GetBirthday("45")
            };
            m_Agent.GetWorkFromInput(work);
            // The ID is not stored yet, so the later true from IsPidExist comes from SaveWorkToDB
            // alone.
            Assert.False(m_Agent.IsPidExist("P100"));

            List<BELROREL_WORK> works = null;
            // The comma-separated list gives two procedure codes; SaveWorkToDB fills works through
            // ref with one study per code.
            m_Agent.SaveWorkToDB(work, m_Agent.GetProtocolFromImport("CHEST_PA_LAT,SKULL_AP"), ref works);

            Assert.Equal(2, works.Count);
            Assert.True(m_Agent.IsPidExist("P100"));
            List<BELROREL_WORK> stored = m_Agent.SearchWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientID = "P100" })
                .OrderBy(w => w.PerformedProtocolCodeValue).ToList();
            Assert.Equal(new[] { "CHEST_PA_LAT", "SKULL_AP" }, stored.Select(w => w.PerformedProtocolCodeValue).ToArray());
            Assert.All(stored, w => Assert.Equal("John^Doe", w.PatientName));
            Assert.All(stored, w => Assert.Equal("045Y", w.PatientAge));
            Assert.All(stored, w => Assert.Equal("SCHEDULED", w.StudyStatus));
            Assert.NotEqual(stored[0].StudyInstanceUID, stored[1].StudyInstanceUID);
            // CHEST_PA_LAT expands to two views in this order; SKULL_AP expands to one.
            Assert.Equal(new[] { "Chest PA", "Chest LAT" }, m_Agent.m_ViewProxy.GetViews(stored[0].StudyID).Select(v => v.ViewID).ToArray());
            Assert.Equal("Skull AP", Assert.Single(m_Agent.m_ViewProxy.GetViews(stored[1].StudyID)).ViewID);
        }

        [Fact]
        public void ComputesTheAgeFromTheBirthDateByCalendarDaysMonthsAndYears()
        {
            DateTime today = DateTime.Today;
            // DateTime.MinValue gives an empty string instead of an age.
            Assert.Equal("", m_Agent.GetAgeString(DateTime.MinValue));
            // A birth date in the future does not go negative; it gives 000D.
            Assert.Equal("000D", m_Agent.GetAgeString(today.AddDays(1)));
            Assert.Equal("012D", m_Agent.GetAgeString(today.AddDays(-12)));
            Assert.Equal("003M", m_Agent.GetAgeString(today.AddMonths(-3)));
            // One day short of a full year still counts in months (011M); the unit changes to
            // years only at a complete calendar year.
            Assert.Equal("011M", m_Agent.GetAgeString(today.AddYears(-1).AddDays(1)));
            Assert.Equal("040Y", m_Agent.GetAgeString(today.AddYears(-40)));
            // One day short of the 40th birthday is 39 years.
            Assert.Equal("039Y", m_Agent.GetAgeString(today.AddYears(-40).AddDays(1)));
        }

        [Fact]
        public void TurnsAnEnteredAgeIntoABirthDateOfThatAgeAndRefusesAnyOtherForm()
        {
            // Each row pairs an entered age with the string GetAgeString gives for the computed
            // birth date, for example 6M becomes 006M.
            string[,] ages = { { "12D", "012D" }, { "6M", "006M" }, { "1Y", "001Y" }, { "45", "045Y" } };
            for (int i = 0; i < ages.GetLength(0); i++)
            {
                Assert.Equal(ages[i, 1], m_Agent.GetAgeString(m_Agent.GetBirthday(ages[i, 0])));
            }
            // 150 years is accepted; 151 is refused in the loop below.
            Assert.Equal(DateTime.Today.AddYears(-150).Year, m_Agent.GetBirthday("150Y").Year);
            // 30D and 11M are accepted, since neither call throws.
            m_Agent.GetBirthday("30D");
            m_Agent.GetBirthday("11M");

            // These are refused: null, empty, zero, over 150 years, a full year written in months,
            // 31 days, and a lower-case unit.
            foreach (string age in new[] { null, "", "0", "151", "12M", "31D", "6m" })
            {
                Assert.Throws<InvalidAgeFormatException>(() => m_Agent.GetBirthday(age));
            }
        }

        [Fact]
        public void ChecksEachTypedCharacterAndTheLengthOfTheRegistrationFields()
        {
            // Name: the configured invalid characters, at most 62 long.
            m_Agent.ValidatePatientName('%', 62);
            Assert.Equal('*', Assert.Throws<InvalidCharacterException>(() => m_Agent.ValidatePatientName('*', 1)).InvalidChar);
            // Delta is the limit minus the length: 62 − 65 = −3.
            Assert.Equal(-3, Assert.Throws<OverLengthException>(() => m_Agent.ValidatePatientName('A', 65)).Delta);
            // The character is checked before the length.
            Assert.Throws<InvalidCharacterException>(() => m_Agent.ValidatePatientName('|', 65));

            // Patient ID: its own list (also ' and %), at most 62 long.
            m_Agent.ValidatePatientPID('-', 62);
            Assert.Equal('%', Assert.Throws<InvalidCharacterException>(() => m_Agent.ValidatePatientPID('%', 1)).InvalidChar);
            // 62 − 63 = −1.
            Assert.Equal(-1, Assert.Throws<OverLengthException>(() => m_Agent.ValidatePatientPID('1', 63)).Delta);

            // Accession number: at most 16 long.
            m_Agent.ValidatePatientACCNumber('7', 16);
            Assert.Throws<InvalidCharacterException>(() => m_Agent.ValidatePatientACCNumber('\'', 1));
            // 16 − 17 = −1.
            Assert.Equal(-1, Assert.Throws<OverLengthException>(() => m_Agent.ValidatePatientACCNumber('7', 17)).Delta);

            // Comments: only " < > refused, at most 10238 long.
            m_Agent.ValidatePatientComments('*', 10238);
            Assert.Throws<InvalidCharacterException>(() => m_Agent.ValidatePatientComments('<', 1));
            // 10238 − 10239 = −1.
            Assert.Equal(-1, Assert.Throws<OverLengthException>(() => m_Agent.ValidatePatientComments('a', 10239)).Delta);

            // Age: only digits and upper-case Y, M, D.
            VerifyInputChar.ValidateAgeCharacter('7');
            VerifyInputChar.ValidateAgeCharacter('M');
            // Only the upper-case unit letter is accepted.
            Assert.Throws<InvalidCharacterException>(() => VerifyInputChar.ValidateAgeCharacter('y'));
        }

        [Fact]
        public void JoinsAndSplitsTheNamePartsWithCarets()
        {
            Assert.Equal("John^Q^Doe", m_Agent.AssembleFullPatientName("John", "Q", "Doe"));
            Assert.Equal("John", m_Agent.AssembleFullPatientName("John", "", ""));
            // An empty first part still writes its separator, while an empty middle part is left
            // out: only ^Doe remains.
            Assert.Equal("^Doe", m_Agent.AssembleFullPatientName("", "", "Doe"));

            Assert.Equal(new[] { "John", "Q", "Doe" }, m_Agent.DisassemblePatientName("John^Q^Doe"));
            // With two parts, they are read as first and last names, and the middle is left empty.
            Assert.Equal(new[] { "John", "", "Doe" }, m_Agent.DisassemblePatientName("John^Doe"));
            // A single part is the last name, since the configuration makes it mandatory.
            Assert.Equal(new[] { "", "", "Doe" }, m_Agent.DisassemblePatientName("Doe"));
        }
    }
}
