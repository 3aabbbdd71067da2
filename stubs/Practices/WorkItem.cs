// Stand-in for the Composite UI Application Block's WorkItem and ObjectBuilder (no registry serves them):
// builds objects with their dependencies, keeps services, smart parts, child WorkItems, workspaces
// and UI extension sites, and joins event publications to subscriptions.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public class WorkItem
    {
        private WorkItem _parent;
        private readonly Dictionary<string, List<Subscription>> _subscriptions = new Dictionary<string, List<Subscription>>();

        public WorkItem()
        {
            Services = new ServiceCollection(this);
            Items = new ManagedObjectCollection<object>(this);
            SmartParts = new ManagedObjectCollection<object>(this);
            WorkItems = new ManagedObjectCollection<WorkItem>(this);
            Workspaces = new WorkspaceCollection(this);
            UIExtensionSites = new UIExtensionSiteCollection(this);
        }

        public WorkItem Parent { get { return _parent; } }

        public ServiceCollection Services { get; private set; }

        public ManagedObjectCollection<object> Items { get; private set; }

        public ManagedObjectCollection<object> SmartParts { get; private set; }

        public ManagedObjectCollection<WorkItem> WorkItems { get; private set; }

        public WorkspaceCollection Workspaces { get; private set; }

        public UIExtensionSiteCollection UIExtensionSites { get; private set; }

        /// <summary>Called once the WorkItem has its parent and its own dependencies.</summary>
        protected virtual void OnInitialized()
        {
        }

        private WorkItem Root
        {
            get { return _parent == null ? this : _parent.Root; }
        }

        internal object BuildNew(Type type)
        {
            ConstructorInfo constructor = null;
            foreach (ConstructorInfo candidate in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (candidate.IsDefined(typeof(InjectionConstructorAttribute), false) || (constructor == null && candidate.GetParameters().Length == 0))
                    constructor = candidate;
            }
            if (constructor == null)
                throw new InvalidOperationException("No constructor to build " + type.FullName);

            ParameterInfo[] parameters = constructor.GetParameters();
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                arguments[i] = Resolve(parameters[i].ParameterType);
            object built = constructor.Invoke(arguments);

            WorkItem child = built as WorkItem;
            if (child != null)
                child._parent = this;

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.IsDefined(typeof(ServiceDependencyAttribute), true))
                    property.SetValue(built, Resolve(property.PropertyType), null);
                else if (property.IsDefined(typeof(CreateNewAttribute), true))
                    property.SetValue(built, BuildNew(property.PropertyType), null);
            }

            JoinEvents(built);

            if (child != null)
                child.OnInitialized();
            return built;
        }

        private object Resolve(Type type)
        {
            if (typeof(WorkItem).IsAssignableFrom(type))
                return this;
            object service = Services.Get(type);
            // Throws InvalidOperationException; the Composite UI Application Block throws
            // ServiceMissingException for a required dependency that is missing.
            if (service == null)
                throw new InvalidOperationException("No service of type " + type.FullName);
            return service;
        }

        #region Event broker

        private class Subscription
        {
            /// <summary>
            /// Holds the subscriber strongly, keeping it alive as long as the root WorkItem; the
            /// Composite UI Application Block's broker refers to subscribers weakly.
            /// </summary>
            public object Target;
            public MethodInfo Method;
            public WorkItem WorkItem;
            public SynchronizationContext Context;
        }

        private class Publication
        {
            public string Topic;
            public PublicationScope Scope;
            public WorkItem WorkItem;

            public void Fire(object sender, EventArgs e)
            {
                List<Subscription> subscriptions;
                lock (WorkItem.Root._subscriptions)
                {
                    if (!WorkItem.Root._subscriptions.TryGetValue(Topic, out subscriptions))
                        return;
                    subscriptions = new List<Subscription>(subscriptions);
                }
                foreach (Subscription subscription in subscriptions)
                {
                    if (Scope == PublicationScope.WorkItem && subscription.WorkItem != WorkItem)
                        continue;
                    Subscription target = subscription;
                    SendOrPostCallback call = delegate { Invoke(target, sender, e); };
                    if (target.Context != null)
                        target.Context.Send(call, null);
                    else
                        call(null);
                }
            }

            private static void Invoke(Subscription subscription, object sender, EventArgs e)
            {
                try
                {
                    subscription.Method.Invoke(subscription.Target, new object[] { sender, e });
                }
                catch (TargetInvocationException ex)
                {
                    // The first subscriber that throws ends the loop, and its exception reaches
                    // the publisher. The Composite UI Application Block instead calls every
                    // subscriber and then throws an EventTopicException that gathers their
                    // exceptions.
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
        }

        private void JoinEvents(object built)
        {
            Type type = built.GetType();
            foreach (EventInfo info in type.GetEvents(BindingFlags.Instance | BindingFlags.Public))
            {
                foreach (EventPublicationAttribute attribute in info.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                {
                    Publication publication = new Publication { Topic = attribute.Topic, Scope = attribute.Scope, WorkItem = this };
                    info.AddEventHandler(built, Delegate.CreateDelegate(info.EventHandlerType, publication, typeof(Publication).GetMethod("Fire")));
                }
            }
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                foreach (EventSubscriptionAttribute attribute in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                {
                    Subscription subscription = new Subscription { Target = built, Method = method, WorkItem = this };
                    if (attribute.Thread == ThreadOption.UserInterface)
                        subscription.Context = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
                    lock (Root._subscriptions)
                    {
                        List<Subscription> subscriptions;
                        if (!Root._subscriptions.TryGetValue(attribute.Topic, out subscriptions))
                            Root._subscriptions[attribute.Topic] = subscriptions = new List<Subscription>();
                        subscriptions.Add(subscription);
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>Objects built and kept by a WorkItem.</summary>
    public class ManagedObjectCollection<TItem> : IEnumerable<TItem>
    {
        private readonly WorkItem _workItem;
        private readonly List<TItem> _items = new List<TItem>();

        internal ManagedObjectCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public T AddNew<T>() where T : TItem
        {
            return (T)AddNew(typeof(T));
        }

        public TItem AddNew(Type type)
        {
            TItem item = (TItem)_workItem.BuildNew(type);
            _items.Add(item);
            return item;
        }

        /// <summary>
        /// Only drops the object from the list, and its event subscriptions stay registered. In the
        /// Composite UI Application Block, Remove also tears the object down.
        /// </summary>
        public void Remove(object item)
        {
            if (item is TItem)
                _items.Remove((TItem)item);
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Services by the type they are registered as; Get looks in the parents too.</summary>
    public class ServiceCollection
    {
        private readonly WorkItem _workItem;
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public TRegisterAs AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            TRegisterAs service = (TRegisterAs)_workItem.BuildNew(typeof(TService));
            // A second registration for the same type replaces the first; the Composite UI
            // Application Block throws ArgumentException for a duplicate service.
            _services[typeof(TRegisterAs)] = service;
            return service;
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        public object Get(Type type)
        {
            object service;
            if (_services.TryGetValue(type, out service))
                return service;
            return _workItem.Parent == null ? null : _workItem.Parent.Services.Get(type);
        }
    }

    /// <summary>Workspaces by name, found here or in a parent.</summary>
    public class WorkspaceCollection
    {
        private readonly WorkItem _workItem;
        private readonly Dictionary<string, IWorkspace> _workspaces = new Dictionary<string, IWorkspace>();

        internal WorkspaceCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public void Add(IWorkspace workspace, string name)
        {
            _workspaces[name] = workspace;
        }

        public IWorkspace this[string name]
        {
            get
            {
                IWorkspace workspace;
                if (_workspaces.TryGetValue(name, out workspace))
                    return workspace;
                if (_workItem.Parent == null)
                    throw new KeyNotFoundException("No workspace named " + name);
                return _workItem.Parent.Workspaces[name];
            }
        }
    }

    /// <summary>ToolStrips registered as named sites, found here or in a parent.</summary>
    public class UIExtensionSiteCollection
    {
        private readonly WorkItem _workItem;
        private readonly Dictionary<string, UIExtensionSite> _sites = new Dictionary<string, UIExtensionSite>();

        internal UIExtensionSiteCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public void RegisterSite(string name, ToolStrip toolStrip)
        {
            _sites[name] = new UIExtensionSite(toolStrip);
        }

        public UIExtensionSite this[string name]
        {
            get
            {
                UIExtensionSite site;
                if (_sites.TryGetValue(name, out site))
                    return site;
                if (_workItem.Parent == null)
                    throw new KeyNotFoundException("No UI extension site named " + name);
                return _workItem.Parent.UIExtensionSites[name];
            }
        }
    }

    public class UIExtensionSite
    {
        private readonly ToolStrip _toolStrip;

        internal UIExtensionSite(ToolStrip toolStrip)
        {
            _toolStrip = toolStrip;
        }

        public void Add(ToolStripItem item)
        {
            _toolStrip.Items.Add(item);
        }
    }

    /// <summary>
    /// Has Load only. The Composite UI Application Block's ModuleInit also has a virtual
    /// AddServices, which its module loader calls.
    /// </summary>
    public class ModuleInit
    {
        public virtual void Load()
        {
        }
    }
}
