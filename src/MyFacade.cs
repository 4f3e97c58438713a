/*
 * Builds the application's PureMVC facade as a lazily created, lock-guarded singleton. The
 * overridden initialization hooks call the base setup first, then map four worklist notification
 * names to command types and register seven proxies with the model. Mediators can be added or
 * removed at runtime.
 */
using PureMVC.Patterns;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.Controller;
using PureMVC.Interfaces;
namespace Belrorel.Library.MVC
{
    //Facade类负责将命令注册到Controller里面，并将代理注册到Model里面
    public class MyFacade : Facade
    {
        private static MyFacade instance;
        private static readonly object obj = new object();
        public static MyFacade getInstance()
        {
            lock (obj)
            {
                // The lock makes concurrent first calls create a single facade, and later calls
                // return the stored one.
                return instance ?? (instance = new MyFacade());
            }
        }

        private MyFacade()
        {
        }
        
        protected override void InitializeController()
        {
            base.InitializeController();
            // A notification sent with one of these names makes the controller create and run the
            // mapped command type.
            base.RegisterCommand("NT_LocalWorklistCommand", typeof(LocalWorklistCommand));
            base.RegisterCommand("NT_RemoteWorklistCommand", typeof(WorklistCommand));
            base.RegisterCommand("NT_PPACSWorklistCommand", typeof(PPACSWorklistCommand));
            base.RegisterCommand("NT_RemotePACSWorklistCommand", typeof(RemotePACSWorklistCommand));
        }
        

        protected override void InitializeModel()
        {
            base.InitializeModel();
            base.RegisterProxy(new Card2Proxy());
            base.RegisterProxy(new UserProxy());
            base.RegisterProxy(new WorklistProxy());
            base.RegisterProxy(new ViewProxy());
            base.RegisterProxy(new DicomProxy());
            base.RegisterProxy(new ReportsProxy());
            base.RegisterProxy(new HardwareProxy());
        }

        // Register a custom mediator
        public void RegisterCustomMediator(IMediator mediator)
        {
            // Looking the name up first means a second mediator with an already registered name is
            // ignored rather than replacing the first.
            if (base.RetrieveMediator(mediator.MediatorName) == null)
            {
                base.RegisterMediator(mediator);
            }
        }

        // Remove a custom mediator
        public void RemoveCustomMediator(string mediatorName)
        {
            base.RemoveMediator(mediatorName);
        }
    }
}
