namespace Belrorel.Library.MVC.UI.Screens
{
    public class StitchScreen : ScreenBase
    {
        public StitchScreen()
            : base("Stitch")
        {
        }
    }
}
