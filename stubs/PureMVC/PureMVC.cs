// Stand-in for the PureMVC framework (Facade, Proxy, Mediator, SimpleCommand, Notification), which
// no package registry here serves. One shared registry behind every Facade: a notification reaches
// each registered mediator that lists its name and runs a fresh instance of the command registered
// for it.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; set; }
        string Type { get; set; }
    }

    public interface INotifier
    {
        void SendNotification(string notificationName, object body = null, string type = null);
    }

    public interface ICommand : INotifier
    {
        void Execute(INotification notification);
    }

    public interface IProxy : INotifier
    {
        string ProxyName { get; }
        object Data { get; set; }
        void OnRegister();
        void OnRemove();
    }

    public interface IMediator : INotifier
    {
        string MediatorName { get; }
        object ViewComponent { get; set; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }
}

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return "Notification " + Name;
        }
    }

    public class Notifier : INotifier
    {
        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(notificationName, body, type);
        }
    }

    public interface IFacade : INotifier
    {
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }

    public class Proxy : Notifier, IProxy
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName = null, object data = null)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; protected set; }
        public object Data { get; set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName = null, object viewComponent = null)
        {
            MediatorName = mediatorName ?? NAME;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; protected set; }
        public object ViewComponent { get; set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    /// <summary>
    /// The application's single entry to proxies, mediators and commands. All facades share one
    /// registry, so a subclass created later (MyFacade) and Facade.Instance see the same objects.
    /// </summary>
    public class Facade : IFacade
    {
        private static readonly object m_SyncRoot = new object();
        private static volatile Facade m_Instance;
        private static readonly Dictionary<string, IProxy> m_Proxies = new Dictionary<string, IProxy>();
        private static readonly Dictionary<string, IMediator> m_Mediators = new Dictionary<string, IMediator>();
        private static readonly Dictionary<string, Type> m_Commands = new Dictionary<string, Type>();

        /// <summary>
        /// A later facade replaces one of the plain Facade type and otherwise leaves the first one
        /// in place, so this constructor never throws. PureMVC's Facade constructor throws once an
        /// instance exists.
        /// </summary>
        protected Facade()
        {
            lock (m_SyncRoot)
            {
                if (m_Instance == null || m_Instance.GetType() == typeof(Facade))
                {
                    m_Instance = this;
                }
            }
            InitializeFacade();
        }

        public static Facade Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    lock (m_SyncRoot)
                    {
                        if (m_Instance == null)
                        {
                            new Facade();
                        }
                    }
                }
                return m_Instance;
            }
        }

        protected virtual void InitializeFacade()
        {
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        protected virtual void InitializeController()
        {
        }

        protected virtual void InitializeModel()
        {
        }

        protected virtual void InitializeView()
        {
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            lock (m_SyncRoot)
            {
                m_Commands[notificationName] = commandType;
            }
        }

        public void RemoveCommand(string notificationName)
        {
            lock (m_SyncRoot)
            {
                m_Commands.Remove(notificationName);
            }
        }

        public void RegisterProxy(IProxy proxy)
        {
            lock (m_SyncRoot)
            {
                m_Proxies[proxy.ProxyName] = proxy;
            }
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            lock (m_SyncRoot)
            {
                IProxy proxy;
                return m_Proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
            }
        }

        public IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy;
            lock (m_SyncRoot)
            {
                if (!m_Proxies.TryGetValue(proxyName, out proxy))
                {
                    return null;
                }
                m_Proxies.Remove(proxyName);
            }
            proxy.OnRemove();
            return proxy;
        }

        public void RegisterMediator(IMediator mediator)
        {
            lock (m_SyncRoot)
            {
                if (m_Mediators.ContainsKey(mediator.MediatorName))
                {
                    return;
                }
                m_Mediators[mediator.MediatorName] = mediator;
            }
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            lock (m_SyncRoot)
            {
                IMediator mediator;
                return m_Mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
            }
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            lock (m_SyncRoot)
            {
                if (!m_Mediators.TryGetValue(mediatorName, out mediator))
                {
                    return null;
                }
                m_Mediators.Remove(mediatorName);
            }
            mediator.OnRemove();
            return mediator;
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }

        public void NotifyObservers(INotification notification)
        {
            // Interests are read anew at each notification, not once when the mediator is
            // registered as in PureMVC. Matching mediators always run before the command here,
            // while PureMVC calls observers in the order they were registered, so there a command
            // registered first runs first.
            List<IMediator> listeners = new List<IMediator>();
            Type commandType;
            lock (m_SyncRoot)
            {
                foreach (IMediator mediator in m_Mediators.Values)
                {
                    IList<string> interests = mediator.ListNotificationInterests();
                    if (interests != null && interests.Contains(notification.Name))
                    {
                        listeners.Add(mediator);
                    }
                }
                m_Commands.TryGetValue(notification.Name, out commandType);
            }
            foreach (IMediator mediator in listeners)
            {
                mediator.HandleNotification(notification);
            }
            if (commandType != null)
            {
                ICommand command = (ICommand)Activator.CreateInstance(commandType);
                command.Execute(notification);
            }
        }
    }
}
