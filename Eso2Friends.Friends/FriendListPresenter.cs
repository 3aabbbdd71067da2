/*
 * Drives the friends list, whose names live in the user settings' FriendList collection and are
 * saved after every change. Names arrive from the AddFriend and AddClan events, handled on the UI
 * thread, and each addition ends in OnFriendsRefresh. A refresh snapshots the names and queues a
 * thread-pool job that looks each one up through the user service. The job sends every view update
 * back with View.Invoke and keeps the view's timer stopped until it ends. The presenter also
 * persists window bounds and opens the add dialogs and stats pages.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Eso2Friends.Friends.Properties;
using Eso2Friends.Friends.Services;
using Eso2Friends.Infrastructure.Interface;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Collections.Specialized;
using System.Resources;
using Eso2Friends.Friends.Interface.BusinessEntities;
using Eso2Friends.Infrastructure.Library.UI;
using System.Collections.Generic;

namespace Eso2Friends.Friends
{
    public class FriendListPresenter : Presenter<IFriendList>
    {
        #region Delegates

        /// <summary>
        /// View.Invoke needs a delegate instance; these types match the view methods called from
        /// the worker thread.
        /// </summary>
        private delegate void AddOfflineFriendDelegate(string friend, string clan);
        private delegate void AddOnlineFriendDelegate(string friend, string clan);
        private delegate void SetFriendTooltipDelegate(string name, string tooltip);
        private delegate void StartTimerDelegate();
        private delegate void StopTimerDelegate();

        #endregion

        #region Events

        [EventPublication("StatusUpdate")]
        public event EventHandler<EventArgs<string>> StatusUpdate;

        #endregion

        #region Central Event Handlers

        [EventSubscription("AddFriend", ThreadOption.UserInterface)]
        public void OnAddFriend(object sender, EventArgs<string> eventArgs)
        {
            AddFriend(eventArgs.Data);
            OnFriendsRefresh();
        }

        [EventSubscription("AddClan", ThreadOption.UserInterface)]
        public void OnAddClan(object sender, EventArgs<List<string>> eventArgs)
        {        
            try
            {
                View.ShowWaitCursor();
            
                // Names already stored are skipped, and AddFriend stores each new name at once, so
                // repeats within the event's list are skipped too. Example: stored {A}, event {A,
                // B, B} adds only B, saved once, then one refresh. Contains compares exact
                // strings, so a different letter case counts as a new name.
                foreach (string name in eventArgs.Data)
                {
                    Settings settings = Settings.Default;
                    if (settings.FriendList == null || !settings.FriendList.Contains(name))
                        AddFriend(name);
                }

                OnFriendsRefresh();
            }
            finally
            {
                // Restores the cursor even when adding or saving throws.
                View.ShowDefaultCursor();
            }
        }

        #endregion

        #region Lifetime Method Overrides

        public override void OnViewReady()
        {
            base.OnViewReady();

            Settings settings = Settings.Default;

            // Location is applied as stored, but a stored size with zero width or height is
            // ignored and the form keeps its own size.
            View.ParentFormLocation = settings.WindowLocation;
            Size windowSize = settings.WindowSize;
            if (windowSize.Width != 0 && windowSize.Height != 0)
                View.ParentFormSize = windowSize;

            OnFriendsRefresh();
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Puts the view's menu item into the MainMenu extension site as soon as the view is
            // attached.
            WorkItem.UIExtensionSites["MainMenu"].Add(View.FriendsToolStripMenuItem);
        }

        #endregion

        #region Methods

        public void OnCloseView()
        {
            CloseView();
        }

        public void SaveWindowSettings()
        {
            Settings settings = Settings.Default;

            // Bounds are saved only in the normal window state, so a maximized or minimized form
            // does not overwrite the stored bounds.
            if (View.IsFormWindowStateNormal)
            {
                settings.WindowLocation = View.ParentFormLocation;
                settings.WindowSize = View.ParentFormSize;

                settings.Save();
            }
        }

        #region Friend Related

        public void OnFriendsRefresh()
        {
            Settings settings = Settings.Default;

            // With no stored names no job is queued, so the timer is left as it is and no status
            // is published.
            if (settings.FriendList != null && settings.FriendList.Count > 0)
            {
                // Copying to an array gives the worker a snapshot, so later additions or deletions
                // on the UI thread do not change what it enumerates.
                string[] friends = new string[settings.FriendList.Count];
                settings.FriendList.CopyTo(friends, 0);

                ThreadPool.QueueUserWorkItem(FriendsRefreshWorkItem, friends);
            }
        }

        private void FriendsRefreshWorkItem(object state)
        {
            try
            {
                // Invoke waits for the UI thread, so the timer is stopped before any lookup
                // begins; the finally block restarts it on every path.
                View.Invoke(new StopTimerDelegate(View.StopTimer));

                string[] friends = state as string[];
                if (friends != null)
                {
                    IEso2UserService userService = WorkItem.Services.Get<IEso2UserService>();

                    ResourceManager rm = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);

                    OnStatusUpdate(new EventArgs<string>(rm.GetString("StatusStripUpdatingMessage")));

                    foreach (string friend in friends)
                    {
                        // A failed lookup is logged and the name is shown offline with no clan,
                        // and the loop goes on with the next friend.
                        try
                        {
                            Eso2User user = userService.GetInfo(friend);

                            if (user.Presence == Presence.Offline)
                                View.Invoke(new AddOfflineFriendDelegate(View.AddOfflineFriend),
                                            new object[] { user.Name, user.ClanAbbreviation });
                            else
                                View.Invoke(new AddOnlineFriendDelegate(View.AddOnlineFriend),
                                            new object[] { user.Name, user.ClanAbbreviation });

                            // The resource format receives eleven arguments: name, last login, two
                            // values from the first rating, then three from each of the other two.
                            string tooltip = string.Format(
                                rm.GetString("FriendTooltip"),
                                user.Name,
                                user.LastLogin,
                                user.Age3Rating.Supremacy,
                                user.Age3Rating.Deathmatch,
                                user.TwcRating.Supremacy,
                                user.TwcRating.Treaty,
                                user.TwcRating.Deathmatch,
                                user.TadRating.Supremacy,
                                user.TadRating.Treaty,
                                user.TadRating.Deathmatch);

                            View.Invoke(new SetFriendTooltipDelegate(View.SetFriendTooltip),
                                        new object[] { user.Name, tooltip });
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                            View.Invoke(new AddOfflineFriendDelegate(View.AddOfflineFriend),
                                        new object[] { friend, null });
                        }
                    }

                    {
                        // Reached only after the loop; if the online count lookup throws, the
                        // outer catch logs it and the status stays at the updating message.
                        string onlineUsers = string.Format(rm.GetString("StatusStripUsersOnlineMessage"), userService.GetOnlineUsers());
                        OnStatusUpdate(new EventArgs<string>(onlineUsers));
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            finally
            {
                View.Invoke(new StartTimerDelegate(View.StartTimer));
            }
        }

        private static void LogException(Exception ex)
        {
            // Writes an Enterprise Library log entry with event id 100, category General, error
            // severity and the formatted exception text.
            LogEntry entry = new LogEntry();
            entry.EventId = 100;
            entry.Message = new ExceptionFormatter().GetMessage(ex);
            entry.Categories.Add("General");
            entry.Severity = TraceEventType.Error;
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(entry);
        }

        /// <summary>
        /// Remove drops only the first matching entry and does nothing if none matches, yet the
        /// view is still told to remove the name; with no collection, nothing changes.
        /// </summary>
        public void DeleteFriend(string name)
        {
            Settings settings = Settings.Default;

            if (settings.FriendList != null)
            {
                settings.FriendList.Remove(name);
                settings.Save();

                View.RemoveFriend(name);
            }
        }

        private void AddFriend(string name)
        {
            Settings settings = Settings.Default;

            // The collection is created on first use; each added name is saved immediately.
            if (settings.FriendList == null)
                settings.FriendList = new StringCollection();

            settings.FriendList.Add(name);
            settings.Save();
        }

        #endregion

        public void OnAddClan()
        {
            // Creates a fresh dialog in this WorkItem, lets it set title and buttons, and shows it
            // in ModalWindows; chosen members return through the AddClan event.
            IAddClan addClan = WorkItem.SmartParts.AddNew<AddClan>();
            WindowSmartPartInfo info = new DialogSmartPartInfo();

            addClan.InitSmartPartInfo(info);

            WorkItem.Workspaces["ModalWindows"].Show(addClan, info);
        }

        public void OnFriendsAdd()
        {
            IAddFriend addFriend = WorkItem.SmartParts.AddNew<AddFriend>();
            WindowSmartPartInfo info = new DialogSmartPartInfo();

            addFriend.InitSmartPartInfo(info);

            WorkItem.Workspaces["ModalWindows"].Show(addFriend, info);
        }

        /// <summary>
        /// Opens the stats page for the name with the system's default handler; the name is escaped
        /// for a query string and null becomes empty. The three variants differ only in the final
        /// flag, 0, 1 or 2.
        /// </summary>
        public void OnAoe3Stats(string name)
        {
            Process.Start(string.Format("http://www.agecommunity.com/stats/EntityStats.aspx?loc=en-US&EntityName={0}&md=ZS_Supremacy&sFlag=0", Uri.EscapeDataString(name ?? string.Empty)));
        }

        public void OnTwcStats(string name)
        {
            Process.Start(string.Format("http://www.agecommunity.com/stats/EntityStats.aspx?loc=en-US&EntityName={0}&md=ZS_Supremacy&sFlag=1", Uri.EscapeDataString(name ?? string.Empty)));
        }

        public void OnTadStats(string name)
        {
            Process.Start(string.Format("http://www.agecommunity.com/stats/EntityStats.aspx?loc=en-US&EntityName={0}&md=ZS_Supremacy&sFlag=2", Uri.EscapeDataString(name ?? string.Empty)));
        }

        public void OnEsoToolsStats(string name)
        {
            Process.Start(string.Format("http://www.undefeat.com/EsoTools/Player.aspx?PlayerName={0}", Uri.EscapeDataString(name ?? string.Empty)));
        }

        #endregion

        #region Event Raising

        protected virtual void OnStatusUpdate(EventArgs<string> eventArgs)
        {
            // The null check skips raising when no handler is attached.
            if (StatusUpdate != null)
                StatusUpdate(this, eventArgs);
        }

        #endregion
    }
}
