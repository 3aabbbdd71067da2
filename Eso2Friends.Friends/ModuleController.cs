/*
 * Run sets up the module's WorkItem in a fixed order: it registers Eso2UserService as
 * IEso2UserService, then shows FriendList in the "Workspace" workspace. The menu and toolstrip
 * steps currently do nothing.
 */
using Eso2Friends.Friends.Services;
using Eso2Friends.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;

namespace Eso2Friends.Friends
{
    public class ModuleController : WorkItemController
    {

        public override void Run()
        {
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
        }

        private void AddViews()
        {
            ShowViewInWorkspace<FriendList>("Workspace");
        }

        private void AddServices()
        {
            // AddFriendPresenter later resolves IEso2UserService from WorkItem services to
            // validate names.
            WorkItem.Services.AddNew<Eso2UserService, IEso2UserService>();
        }

        private void ExtendMenu()
        {
        }

        private void ExtendToolStrip()
        {
        }
    }
}
