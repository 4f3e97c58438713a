namespace Belrorel.Library.MVC.UI.Screens
{
    public class PrintScreen : ScreenBase
    {
        public PrintScreen()
            : base("Print")
        {
        }
    }
}
