namespace Belrorel.Library.MVC.UI.Screens
{
    public class ReviewScreen : ScreenBase
    {
        public ReviewScreen()
            : base("Review")
        {
        }
    }
}
