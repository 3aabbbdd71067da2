/*
 * Creates a controller of type TController in the WorkItem's own items when the WorkItem
 * initializes, and exposes it read-only.
 */
using Microsoft.Practices.CompositeUI;

namespace Eso2Friends.Infrastructure.Interface
{
    /// <summary>
    /// A WorkItem that builds its controller inside itself.
    /// </summary>
    public class ControlledWorkItem<TController> : WorkItem
    {
        private TController _controller;

        /// <summary>
        /// Holds the default value until OnInitialized has run.
        /// </summary>
        public TController Controller
        {
            get { return _controller; }
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            _controller = Items.AddNew<TController>();
        }
    }
}
