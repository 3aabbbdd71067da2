/*
 * Presenter behind the clan dialog: it checks a clan name by asking the user service for that
 * clan's members. On OK it publishes those members as an AddClan event and then closes the view.
 * The event is published at WorkItem scope, so only subscribers in the same WorkItem receive the
 * member names.
 */
using System.Resources;

using Eso2Friends.Friends.Services;
using Eso2Friends.Infrastructure.Interface;

using Microsoft.Practices.CompositeUI.EventBroker;
using System.Collections.Generic;
using System;

namespace Eso2Friends.Friends
{
    public class AddClanPresenter : Presenter<IAddClan>
    {
        #region Events

        [EventPublication("AddClan", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs<List<string>>> AddClan;

        #endregion

        #region Lifetime Method Overrides

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion

        #region Methods

        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Any failure leaves the dialog open, with no event raised, and shows its message on the
        /// error icon.
        /// </summary>
        public void OnOK()
        {
            try
            {
                IEso2UserService userService = WorkItem.Services.Get<IEso2UserService>();

                // Members are looked up afresh from the current text; the call is made again even
                // when validation already made it.
                OnAddClan(new EventArgs<List<string>>(userService.GetClanMembers(View.ClanName)));

                OnCloseView();
            }
            catch (Exception ex)
            {
                View.ShowError(ex.Message);
            }
        }

        public string ValidateClanName()
        {
            string retVal;

            ResourceManager rm = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);

            // An empty or null name fails without contacting the service.
            if (string.IsNullOrEmpty(View.ClanName))
                retVal = rm.GetString("ErrorClanNameRequired");
            else
            {
                try
                {
                    View.ShowWaitCursor();
                
                    IEso2UserService userService = WorkItem.Services.Get<IEso2UserService>();

                    // The member list is discarded: only whether the lookup throws matters, and
                    // its exception message becomes the error text.
                    userService.GetClanMembers(View.ClanName);

                    retVal = string.Empty;
                }
                catch (Exception ex)
                {
                    retVal = ex.Message;
                }
                finally
                {
                    // Restores the cursor on both success and failure.
                    View.ShowDefaultCursor();
                }
            }

            return retVal;
        }

        #endregion

        #region Event Raising

        protected virtual void OnAddClan(EventArgs<List<string>> eventArgs)
        {
            if (AddClan != null) AddClan(this, eventArgs);
        }

        #endregion
    }
}
