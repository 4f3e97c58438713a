/*
 * Handles a PPACS worklist request: criteria from the notification body go to the registered
 * WorklistProxy's GetPPACSWorks, and the returned works are broadcast as NT_RefreshPPACSWorklist.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.Model;

namespace Belrorel.Library.MVC.Controller
{
    public class PPACSWorklistCommand : SimpleCommand
    {

        public override void Execute(INotification notification)
        {
            base.Execute(notification);

            // A body that is not a criteria object becomes null here rather than throwing.
            var criteria = notification.Body as BELROREL_WORKLIST_QUERY_CRITERIA;

            var proxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;

            // Without a registered WorklistProxy nothing is queried or sent.
            if (proxy != null)
            {
                var works = proxy.GetPPACSWorks(criteria);

                SendNotification("NT_RefreshPPACSWorklist", works);
            }
        }
    }
}
