namespace Belrorel.Library.MVC.UI.Screens
{
    public class ExamScreen : ScreenBase
    {
        public ExamScreen()
            : base("Exam")
        {
        }
    }
}
