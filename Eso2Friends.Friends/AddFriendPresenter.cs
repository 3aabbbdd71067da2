/*
 * Drives the add-friend dialog: on OK it validates the typed name, then publishes it on the
 * WorkItem-scoped "AddFriend" event topic and closes the view. Validation looks the name up
 * through the IEso2UserService held in the WorkItem's services. It rejects names already in the
 * saved FriendList setting, and on success writes the service's returned name back into the view.
 * The event therefore carries that returned name rather than the raw input. The wait cursor is
 * shown only for the lookup and is restored in a finally block.
 */
using System;
using System.Resources;
using Eso2Friends.Friends.Services;
using Eso2Friends.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Eso2Friends.Friends
{
    public class AddFriendPresenter: Presenter<IAddFriend>
    {
        #region Events

        [EventPublication("AddFriend", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs<string>> AddFriend;

        #endregion

        #region Overridden Methods

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion

        #region Command Handlers

        public void OnCloseView()
        {
            CloseView();
        }

        public void OnOK()
        {
            // Any non-empty message, whether a missing name, a duplicate or a service error, keeps
            // the dialog open and is shown on the error icon.
            string message = ValidateFriendName();
            if (!String.IsNullOrEmpty(message))
            {
                View.ShowError(message);
                return;
            }

            // FriendName is read after validation has overwritten it, so subscribers get the name
            // GetInfo returned, not necessarily the exact text typed.
            OnAddFriend(new EventArgs<string>(View.FriendName));
            OnCloseView();
        }

        #endregion

        #region Private Methods

        public string ValidateFriendName()
        {
            string message;
            ResourceManager resMgr = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);

            if (String.IsNullOrEmpty(View.FriendName))
                message = resMgr.GetString("ErrorFriendNameRequired");
            else
            {
                try
                {
                    View.ShowWaitCursor();
                    IEso2UserService proxy = WorkItem.Services.Get<IEso2UserService>();
                    var friend = proxy.GetInfo(View.FriendName);
                    var settings = Properties.Settings.Default;
                    var friendList = settings.FriendList;
                    // The duplicate check uses the service's name, not the typed text; a null list
                    // means nothing is saved yet, so no duplicate is possible.
                    if ((friendList != null) && (friendList.Contains(friend.Name)))
                        message = resMgr.GetString("ErrorFriendAlreadyExists");
                    else
                    {
                        View.FriendName = friend.Name;
                        message = String.Empty;
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup or service call becomes the error shown to the user instead
                    // of propagating.
                    message = ex.Message;
                }
                finally
                {
                    // Runs even when the lookup throws, so the cursor never stays stuck as busy.
                    View.ShowDefaultCursor();
                }
            }
            return message;
        }

        #endregion

        #region Protected Methods

        protected virtual void OnAddFriend(EventArgs<string> eventArgs)
        {
            // With no subscribers the event is simply not raised.
            if(AddFriend != null)
                AddFriend(this, eventArgs);
        }

        #endregion

    }
}
