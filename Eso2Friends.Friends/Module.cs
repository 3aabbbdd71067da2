/*
 * Module entry point: the root WorkItem is injected at construction. On Load, a child WorkItem
 * controlled by ModuleController is added under it, and that controller's Run sets up the module's
 * services and views.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Eso2Friends.Infrastructure.Interface;

namespace Eso2Friends.Friends
{
    public class Module : ModuleInit
    {
        #region Constructor

        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        #endregion

        #region Overridden Members

        public override void Load()
        {
            base.Load();
            var controller = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            controller.Controller.Run();
        }

        #endregion

        private WorkItem _rootWorkItem;

    }

}
