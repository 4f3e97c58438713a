namespace Belrorel.Library.MVC.UI.Screens
{
    public class NewPatientScreen : ScreenBase
    {
        public NewPatientScreen()
            : base("NewPatient")
        {
        }
    }
}
