using System;
using Microsoft.Practices.CompositeUI;

namespace Eso2Friends.Infrastructure.Interface
{
    /// <summary>
    /// Base of the presenters: the WorkItem is injected when the presenter is built, the view is
    /// handed over by the view itself.
    /// </summary>
    public abstract class Presenter<TView> : IDisposable
    {
        private WorkItem _workItem;
        private TView _view;

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        public TView View
        {
            get { return _view; }
            set
            {
                _view = value;
                OnViewSet();
            }
        }

        public virtual void OnViewReady()
        {
        }

        protected virtual void OnViewSet()
        {
        }

        /// <summary>
        /// Takes the view out of the WorkItem's smart parts and disposes it, which closes the window
        /// that shows it.
        /// </summary>
        protected void CloseView()
        {
            WorkItem.SmartParts.Remove(View);
            IDisposable view = View as IDisposable;
            if (view != null)
                view.Dispose();
        }

        public virtual void Dispose()
        {
        }
    }
}
