/*
 * Handles a remote PACS worklist request by unpacking query criteria and a target DicomNode from
 * the notification body, querying them through the registered WorklistProxy, and broadcasting the
 * works as NT_RefreshRemotePACSWorklist.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.DataModel.XmlEntity.NetWork;

namespace Belrorel.Library.MVC.Controller
{
    public class RemotePACSWorklistCommand : SimpleCommand
    {

        public override void Execute(INotification notification)
        {
            base.Execute(notification);

            // Body must be an object[] with the criteria first and the node second; any other body
            // type, or fewer than two items, throws here.
            object[] args=(object[])notification.Body;

            var criteria = args[0] as BELROREL_WORKLIST_QUERY_CRITERIA;

            var node = args[1] as DicomNode;

            var proxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;

            if (proxy != null)
            {
                var works = proxy.GetRemotePACSWorks(node, criteria);

                SendNotification("NT_RefreshRemotePACSWorklist", works);
            }
        }
    }
}
