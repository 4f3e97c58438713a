/*
 * Defines the string vocabulary for a workflow. One class holds the names of the workflow states.
 * The other holds transition event names, each built as "On" + source state + "To" + target state,
 * with a value identical to its identifier. Neither class has behavior: both only supply public
 * const strings for other code to compare or dispatch on. Pairs that are not listed, such as Exam
 * to System, have no event name.
 */
namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Because these are const, their values are copied into each compiled caller, so changing a
    /// string means rebuilding every assembly that uses it, or the old values will keep being
    /// compared.
    /// </summary>
    public class BELROREL_WORKFLOW_EVENTTYPE
    {
        /// <summary>
        /// Moves out of System go only to NewPatient, Local, Remote or Worklist, and those same
        /// four states each have an event back into System.
        /// </summary>
        public const string OnSystemToNewPatient = "OnSystemToNewPatient";
        public const string OnSystemToLocal = "OnSystemToLocal";
        public const string OnSystemToRemote = "OnSystemToRemote";
        public const string OnSystemToWorklist = "OnSystemToWorklist";

        /// <summary>
        /// NewPatient, Local, Remote and Worklist are the only sources with an event into Exit; no
        /// event names Exit as a source.
        /// </summary>
        public const string OnNewPatientToSystem = "OnNewPatientToSystem";
        public const string OnNewPatientToLocal = "OnNewPatientToLocal";
        public const string OnNewPatientToRemote = "OnNewPatientToRemote";
        public const string OnNewPatientToWorklist = "OnNewPatientToWorklist";
        public const string OnNewPatientToExam = "OnNewPatientToExam";
        public const string OnNewPatientToQueue = "OnNewPatientToQueue";
        public const string OnNewPatientToExit = "OnNewPatientToExit";

        /// <summary>
        /// Local has the most targets of any source, eleven, reaching Exam and Review as well as
        /// every output step (Print, Queue, Export, Email) directly.
        /// </summary>
        public const string OnLocalToSystem = "OnLocalToSystem";
        public const string OnLocalToNewPatient = "OnLocalToNewPatient";
        public const string OnLocalToRemote = "OnLocalToRemote";
        public const string OnLocalToWorklist = "OnLocalToWorklist";
        public const string OnLocalToExam = "OnLocalToExam";
        public const string OnLocalToReview = "OnLocalToReview";
        public const string OnLocalToPrint = "OnLocalToPrint";
        public const string OnLocalToQueue = "OnLocalToQueue";
        public const string OnLocalToExport = "OnLocalToExport";
        public const string OnLocalToEmail = "OnLocalToEmail";
        public const string OnLocalToExit = "OnLocalToExit";

        /// <summary>
        /// Remote reaches Review, Print and Queue but, unlike Local, has no Exam, Export or Email
        /// event.
        /// </summary>
        public const string OnRemoteToSystem = "OnRemoteToSystem";
        public const string OnRemoteToLocal = "OnRemoteToLocal";
        public const string OnRemoteToNewPatient = "OnRemoteToNewPatient";
        public const string OnRemoteToWorklist = "OnRemoteToWorklist";
        public const string OnRemoteToReview = "OnRemoteToReview";
        public const string OnRemoteToPrint = "OnRemoteToPrint";
        public const string OnRemoteToQueue = "OnRemoteToQueue";
        public const string OnRemoteToExit = "OnRemoteToExit";

        /// <summary>
        /// Worklist can enter Exam, Review, Print and Queue but has no Export or Email event.
        /// </summary>
        public const string OnWorklistToSystem = "OnWorklistToSystem";
        public const string OnWorklistToNewPatient = "OnWorklistToNewPatient";
        public const string OnWorklistToLocal = "OnWorklistToLocal";
        public const string OnWorklistToRemote = "OnWorklistToRemote";
        public const string OnWorklistToExam = "OnWorklistToExam";
        public const string OnWorklistToExit = "OnWorklistToExit";
        public const string OnWorklistToQueue = "OnWorklistToQueue";
        public const string OnWorklistToReview = "OnWorklistToReview";
        public const string OnWorklistToPrint = "OnWorklistToPrint";
        /// <summary>
        /// Exam has no event into System, Remote or Exit, and is one of only two sources, with
        /// Review, that can enter Process or Stitch.
        /// </summary>
        public const string OnExamToNewPatient = "OnExamToNewPatient";
        public const string OnExamToLocal = "OnExamToLocal";
        public const string OnExamToWorklist = "OnExamToWorklist";
        public const string OnExamToProcess = "OnExamToProcess";
        public const string OnExamToReview = "OnExamToReview";
        public const string OnExamToPrint = "OnExamToPrint";
        public const string OnExamToQueue = "OnExamToQueue";
        public const string OnExamToExport = "OnExamToExport";
        public const string OnExamToEmail = "OnExamToEmail";
        public const string OnExamToStitch = "OnExamToStitch";

        /// <summary>
        /// Process and Stitch each return only to Exam or Review.
        /// </summary>
        public const string OnProcessToExam = "OnProcessToExam";
        public const string OnProcessToReview = "OnProcessToReview";

        /// <summary>
        /// Review can move back to Exam or Process, so Exam, Process and Review can be revisited in
        /// a loop.
        /// </summary>
        public const string OnReviewToLocal = "OnReviewToLocal";
        public const string OnReviewToExam = "OnReviewToExam";
        public const string OnReviewToProcess = "OnReviewToProcess";
        public const string OnReviewToPrint = "OnReviewToPrint";
        public const string OnReviewToQueue = "OnReviewToQueue";
        public const string OnReviewToExport = "OnReviewToExport";
        public const string OnReviewToEmail = "OnReviewToEmail";
        public const string OnReviewToWorklist = "OnReviewToWorklist";
        public const string OnReviewToStitch = "OnReviewToStitch";

        /// <summary>
        /// Print, Queue, Export and Email all move among each other and back to Local, Exam or
        /// Review; Print and Queue can also return to Worklist, while Export and Email cannot.
        /// </summary>
        public const string OnPrintToLocal = "OnPrintToLocal";
        public const string OnPrintToExam = "OnPrintToExam";
        public const string OnPrintToReview = "OnPrintToReview";
        public const string OnPrintToQueue = "OnPrintToQueue";
        public const string OnPrintToExport = "OnPrintToExport";
        public const string OnPrintToEmail = "OnPrintToEmail";
        public const string OnPrintToWorklist = "OnPrintToWorklist";

        public const string OnQueueToLocal = "OnQueueToLocal";
        public const string OnQueueToWorklist = "OnQueueToWorklist";
        public const string OnQueueToExam = "OnQueueToExam";
        public const string OnQueueToReview = "OnQueueToReview";
        public const string OnQueueToPrint = "OnQueueToPrint";
        public const string OnQueueToExport = "OnQueueToExport";
        public const string OnQueueToEmail = "OnQueueToEmail";

        public const string OnExportToLocal = "OnExportToLocal";
        public const string OnExportToExam = "OnExportToExam";
        public const string OnExportToReview = "OnExportToReview";
        public const string OnExportToPrint = "OnExportToPrint";
        public const string OnExportToQueue = "OnExportToQueue";
        public const string OnExportToEmail = "OnExportToEmail";

        public const string OnEmailToLocal = "OnEmailToLocal";
        public const string OnEmailToExam = "OnEmailToExam";
        public const string OnEmailToReview = "OnEmailToReview";
        public const string OnEmailToPrint = "OnEmailToPrint";
        public const string OnEmailToQueue = "OnEmailToQueue";
        public const string OnEmailToExport = "OnEmailToExport";

        public const string OnStitchToExam = "OnStitchToExam";
        public const string OnStitchToReview = "OnStitchToReview";

    }

    /// <summary>
    /// State names used as the source and target segments of the event names above; each value is
    /// the identifier's mixed-case form, e.g. NEWPATIENT is "NewPatient", matching the segment in
    /// OnSystemToNewPatient.
    /// </summary>
    public class BELROREL_WORKFLOWSTATE
    {
        public const string SYSTEM = "System";
        public const string NEWPATIENT = "NewPatient";
        public const string LOCAL = "Local";
        public const string REMOTE = "Remote";
        public const string WORKLIST = "Worklist";
        public const string EXAM = "Exam";
        public const string PROCESS = "Process";
        public const string STITCH = "Stitch";
        public const string REVIEW = "Review";
        public const string PRINT = "Print";
        public const string QUEUE = "Queue";
        public const string EXPORT = "Export";
        public const string EMAIL = "Email";
        public const string EXIT = "Exit";
        /// <summary>
        /// DualEnergy is the one state here that no event name refers to, as source or target.
        /// </summary>
        public const string DualEnergy = "DualEnergy";
    }
}
