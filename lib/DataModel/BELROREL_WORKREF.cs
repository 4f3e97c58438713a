namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// A study's extra patient and order data, stored beside the work under the same StudyID.
    /// The worklist mapping sets these properties by name.
    /// </summary>
    public class BELROREL_WORKREF
    {
        public string StudyID { get; set; }
        public string PatientComments { get; set; }
        public string StudyComments { get; set; }
        public string PregnancyStatus { get; set; }
        public string RequestingPhysician { get; set; }

        public BELROREL_WORKREF Clone()
        {
            return (BELROREL_WORKREF)MemberwiseClone();
        }
    }
}
