/*
 * Keeps every ProcessBaseAgent behaviour unchanged and only passes the image control to the base
 * constructor.
 */
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// ProcessDEL
    /// </summary>
    public sealed class ProcessDELAgent : ProcessBaseAgent
    {
        public ProcessDELAgent(ImageProcessControl ctrl)
            : base(ctrl)
        {

        }
    }
}
