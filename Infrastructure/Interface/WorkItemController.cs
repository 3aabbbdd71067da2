/*
 * Lets controllers use an injected WorkItem to create views as smart parts and show them in named
 * workspaces.
 */
using Microsoft.Practices.CompositeUI;

namespace Eso2Friends.Infrastructure.Interface
{
    /// <summary>
    /// Runs a module's work in the WorkItem it is built in.
    /// </summary>
    public abstract class WorkItemController
    {
        private WorkItem _workItem;

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        public virtual void Run()
        {
        }

        /// <summary>
        /// WorkItem must be injected first; workspaceName picks the workspace that shows the new
        /// view.
        /// </summary>
        protected TView ShowViewInWorkspace<TView>(string workspaceName)
        {
            TView view = WorkItem.SmartParts.AddNew<TView>();
            WorkItem.Workspaces[workspaceName].Show(view);
            return view;
        }
    }
}
