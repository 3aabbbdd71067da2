/*
 * Shows friends in a tree with two group nodes, one offline and one online, whose child nodes are
 * keyed by friend name and labelled with an optional clan prefix; a tray icon and a polling timer
 * sit beside it. It is the view half of a pair with FriendListPresenter: clicks, menu shortcuts
 * and timer ticks call into the presenter, and the presenter drives the tree, cursor, window
 * geometry and timer through the IFriendList members. The presenter must be injected through
 * Presenter before OnLoad, because the load and menu handlers call it without a null check. Each
 * group header shows a live child count, rewritten after every add or removal in that group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Eso2Friends.Friends.Interface.Constants;
using Eso2Friends.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Resources;
using System.Configuration;
using Eso2Friends.Friends.Properties;

namespace Eso2Friends.Friends
{
    /// <summary>
    /// The tree nodes are the only record of who is shown online or offline, and the two add
    /// methods keep each friend under at most one group.
    /// </summary>
    [SmartPart]
    public class FriendList : UserControl, IFriendList
    {
        /// <summary>
        /// Index of the offline group among the tree's two root nodes; the tree is sorted by text,
        /// so "Offline" comes before "Online" whatever order the designer adds them in.
        /// </summary>
        private const int _offlineNodeIndex = 0;
        private const int _onlineNodeIndex = 1;
        /// <summary>
        /// Indices into _treeImageList: 0 for an online friend, 3 for an offline one, and 4 and 5
        /// for the expanded and collapsed group headers; normal and selected images share each
        /// index.
        /// </summary>
        private const int _onlineImageIndex = 0;
        private const int _onlineSelectedImageIndex = 0;
        private const int _offlineImageIndex = 3;
        private const int _offlineSelectedImageIndex = 3;
        private const int _expandedImageIndex = 4;
        private const int _expandedSelectedImageIndex = 4;
        private const int _collapsedImageIndex = 5;
        private const int _collapsedSelectedImageIndex = 5;

        /// <summary>
        /// Built in code rather than by the designer and never added to this control's Controls;
        /// the host reaches the menu through FriendsToolStripMenuItem.
        /// </summary>
        private ToolStripMenuItem _friendsToolStripMenuItem;
        private ToolStripMenuItem _friendsAddToolStripMenuItem;
        private ToolStripMenuItem _friendsDeleteToolStripMenuItem;
        private ToolStripMenuItem _friendsAddClanToolStripMenuItem;
        private ToolStripMenuItem _friendsRefreshToolStripMenuItem;
        private FriendListPresenter _presenter;

        private System.ComponentModel.IContainer components;
        private TreeView _friendListTreeView;
        private ImageList _treeImageList;
        private NotifyIcon _friendsNotifyIcon;
        private ContextMenuStrip _notifyContextMenuStrip;
        private ToolStripMenuItem _openESO2FriendsToolStripMenuItem;
        private ToolStripMenuItem _exitToolStripMenuItem;
        /// <summary>
        /// The designer enables it at 60000 ms, so polling starts as soon as the control is built;
        /// the constructor may replace the interval.
        /// </summary>
        private Timer _eso2PollingTimer;
        private ContextMenuStrip _friendContextMenuStrip;
        private ToolStripMenuItem _deleteFriendToolStripMenuItem;
        private ToolStripMenuItem _aoe3StatsToolStripMenuItem;
        private ToolStripMenuItem _twcStatsToolStripMenuItem;
        private ToolStripMenuItem _tadStatsToolStripMenuItem;
        private ToolStripMenuItem _esoToolsStatsToolStripMenuItem;

        public FriendList()
        {
            // Must run first, because it creates _eso2PollingTimer, which the interval override
            // below writes to.
            InitializeComponent();

            // load up some localized strings
            var resManager = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);

            _friendsToolStripMenuItem = new ToolStripMenuItem();
            _friendsAddToolStripMenuItem = new ToolStripMenuItem();
            _friendsDeleteToolStripMenuItem = new ToolStripMenuItem();
            _friendsAddClanToolStripMenuItem = new ToolStripMenuItem();
            _friendsRefreshToolStripMenuItem = new ToolStripMenuItem();

            // Add, delete and refresh get the Insert, Delete and F5 shortcuts; the delete item
            // shares OnDeleteFriend with the tree's context menu, so both act on the selected
            // node.
            _friendsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                {
                    _friendsAddToolStripMenuItem,
                    _friendsDeleteToolStripMenuItem,
                    _friendsAddClanToolStripMenuItem,
                    _friendsRefreshToolStripMenuItem
                });
            _friendsToolStripMenuItem.Text =
                resManager.GetString("MenusFriends");

            _friendsAddToolStripMenuItem.Text =
                resManager.GetString("MenusFriendsAdd");
            _friendsAddToolStripMenuItem.ShortcutKeys = Keys.Insert;
            _friendsAddToolStripMenuItem.Click += OnFriendsAdd;

            _friendsDeleteToolStripMenuItem.Text =
                resManager.GetString("MenusFriendsDelete");
            _friendsDeleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
            _friendsDeleteToolStripMenuItem.Click += OnDeleteFriend;

            _friendsAddClanToolStripMenuItem.Text =
                resManager.GetString("MenusFriendsAddClan");
            _friendsAddClanToolStripMenuItem.Click += OnAddClan;

            _friendsRefreshToolStripMenuItem.Text =
                resManager.GetString("MenusFriendsRefresh");
            _friendsRefreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            _friendsRefreshToolStripMenuItem.Click += OnFriendsRefresh;

            // read the polling interval
            int interval;

            // A missing, non-numeric, zero or negative setting keeps the designer's 60000 ms; for
            // example "30000" makes the timer tick every 30 seconds.
            if
                (
                    int.TryParse(ConfigurationManager.AppSettings["EsoPollingInterval"], out interval) &&
                    interval > 0
                )
            {
                _eso2PollingTimer.Interval = interval;
            }
        }

        private void OnFriendsRefresh(object sender, EventArgs e)
        {
            _presenter.OnFriendsRefresh();
        }

        private void OnAddClan(object sender, EventArgs e)
        {
            _presenter.OnAddClan();
        }

        #region IFriendList members

        /// <summary>
        /// Explicit implementation that lets the presenter run a delegate on the thread owning this
        /// control's handle; Control.Invoke blocks until the delegate has run and returns its
        /// result.
        /// </summary>
        object IFriendList.Invoke(Delegate d)
        {
            return Invoke(d);
        }


        /// <summary>
        /// These members read or write the hosting form, so they work only once the control sits on
        /// a form; ParentForm is null before that.
        /// </summary>
        public bool IsFormWindowStateNormal
        {
            get
            {
                return ParentForm.WindowState == FormWindowState.Normal;
            }
        }

        public Point ParentFormLocation
        {
            get
            {
                return ParentForm.Location;
            }
            set
            {
                ParentForm.Location = value;
            }
        }

        public Size ParentFormSize
        {
            get
            {
                return ParentForm.Size;
            }
            set
            {
                ParentForm.Size = value;
            }
        }

        public ToolStripItem FriendsToolStripMenuItem
        {
            get
            {
                return _friendsToolStripMenuItem;
            }
        }

        // cursor

        public void ShowWaitCursor()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ShowDefaultCursor()
        {
            Cursor = Cursors.Default;
        }

        // friends list management

        public void AddOnlineFriend(string friend, string clan)
        {
            TreeNodeCollection onlineNodes = _friendListTreeView.Nodes[_onlineNodeIndex].Nodes;

            // Lookups use the bare friend name as key, so the clan tag in the text plays no part.
            // A friend already online is left unchanged, clan text included.
            if(!onlineNodes.ContainsKey(friend))
            {
                // For friend "Bob" in clan "ABC" the text is "[ABC] Bob"; with a null or empty
                // clan it is just "Bob".
                string text = String.IsNullOrEmpty(clan) ? friend : "[" + clan + "] " + friend;
                onlineNodes.Add(friend, text, _onlineSelectedImageIndex, _onlineImageIndex);
                UpdateOnlineCount();

                TreeNodeCollection offlineNodes = _friendListTreeView.Nodes[_offlineNodeIndex].Nodes;

                // The balloon, shown with a 1000 ms timeout, appears only when the friend moves
                // over from the offline group; a friend added online for the first time raises
                // none.
                if(offlineNodes.ContainsKey(friend))
                {
                    offlineNodes.RemoveByKey(friend);
                    UpdateOfflineCount();

                    var resManager = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);
                    _friendsNotifyIcon.ShowBalloonTip(
                        1000,
                        resManager.GetString("NotifyIconTooltipTitle"),
                        String.Format(resManager.GetString("NotifyIconTooltipText"), friend),
                        ToolTipIcon.Info);
                }
            }

            // Runs even when nothing was added, so the online group reopens if the user had
            // collapsed it.
            ExpandNode(_friendListTreeView.Nodes[_onlineNodeIndex]);
        }

        public void AddOfflineFriend(string friend, string clan)
        {
            TreeNodeCollection offlineNodes = _friendListTreeView.Nodes[_offlineNodeIndex].Nodes;

            if(!offlineNodes.ContainsKey(friend))
            {
                string text = String.IsNullOrEmpty(clan) ? friend : "[" + clan + "] " + friend;
                offlineNodes.Add(friend, text, _offlineSelectedImageIndex, _offlineImageIndex);
                UpdateOfflineCount();

                TreeNodeCollection onlineNodes = _friendListTreeView.Nodes[_onlineNodeIndex].Nodes;

                // Unlike the online path, a move to offline shows no balloon.
                if(onlineNodes.ContainsKey(friend))
                {
                    onlineNodes.RemoveByKey(friend);
                    UpdateOnlineCount();
                }
            }

            ExpandNode(_friendListTreeView.Nodes[_offlineNodeIndex]);
        }

        public void RemoveFriend(string name)
        {
            TreeNodeCollection offlineNodes = _friendListTreeView.Nodes[_offlineNodeIndex].Nodes;

            // Looks in the offline group first and falls back to online; a name found in neither
            // group is ignored without error.
            if(offlineNodes.ContainsKey(name))
            {
                offlineNodes.RemoveByKey(name);
                UpdateOfflineCount();
            }
            else
            {
                TreeNodeCollection onlineNodes = _friendListTreeView.Nodes[_onlineNodeIndex].Nodes;

                if(onlineNodes.ContainsKey(name))
                {
                    onlineNodes.RemoveByKey(name);
                    UpdateOnlineCount();
                }
            }
        }

        public void SetFriendTooltip(string name, string tooltip)
        {
            TreeNodeCollection offlineNodes = _friendListTreeView.Nodes[_offlineNodeIndex].Nodes;

            // Uses the same lookup order as RemoveFriend, and an unknown name is ignored; the
            // designer enables ShowNodeToolTips, so the text appears on hover.
            if(offlineNodes.ContainsKey(name))
            {
                offlineNodes[name].ToolTipText = tooltip;
            }
            else
            {
                TreeNodeCollection onlineNodes = _friendListTreeView.Nodes[_onlineNodeIndex].Nodes;

                if(onlineNodes.ContainsKey(name))
                {
                    onlineNodes[name].ToolTipText = tooltip;
                }
            }
        }

        #endregion

        /// <summary>
        /// Lets the presenter pause and resume polling; Stop keeps the interval, so a later Start
        /// resumes at the configured rate.
        /// </summary>
        public void StartTimer()
        {
            _eso2PollingTimer.Start();
        }

        public void StopTimer()
        {
            _eso2PollingTimer.Stop();
        }

        /// <summary>
        /// Tells the presenter the view is ready before subscribing to the parent form's size and
        /// location events, so geometry the presenter sets during OnViewReady does not trigger
        /// SaveWindowSettings.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // inform the presenter that the form is loaded
            _presenter.OnViewReady();

            // hook up to some events
            ParentForm.SizeChanged += OnSizeOrLocationChanged;
            ParentForm.LocationChanged += OnSizeOrLocationChanged;

            base.OnLoad(e);
        }

        /// <summary>
        /// Rewrites the online header from the OnlineCount resource formatted with the child count;
        /// three online friends pass 3 as the format argument.
        /// </summary>
        private void UpdateOnlineCount()
        {
            var resManager = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);
            _friendListTreeView.Nodes[_onlineNodeIndex].Text =
                String.Format(resManager.GetString("OnlineCount"), _friendListTreeView.Nodes[_onlineNodeIndex].Nodes.Count);
        }

        private void UpdateOfflineCount()
        {
            var resManager = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);
            _friendListTreeView.Nodes[_offlineNodeIndex].Text =
                String.Format(resManager.GetString("OfflineCount"), _friendListTreeView.Nodes[_offlineNodeIndex].Nodes.Count);
        }

        /// <summary>
        /// Shared by the tray menu's Open item and, through the overload below, the tray icon's
        /// double-click; Show makes a hidden form visible before it is focused and raised.
        /// </summary>
        private void OnOpenESO2Friends(object sender, EventArgs e)
        {
            ParentForm.Show();
            ParentForm.Focus();
            ParentForm.BringToFront();
        }

        /// <summary>
        /// Exit in the tray menu closes the hosting form rather than hiding it.
        /// </summary>
        private void OnExit(object sender, EventArgs e)
        {
            ParentForm.Close();
        }

        private void OnOpenESO2Friends(object sender, MouseEventArgs e)
        {
            // The cast selects the EventArgs overload; without it, overload resolution would pick
            // this MouseEventArgs overload again and recurse without end.
            OnOpenESO2Friends(sender, (EventArgs)e);
        }

        private void OnFriendsAdd(object sender, EventArgs e)
        {
            _presenter.OnFriendsAdd();
        }

        /// <summary>
        /// Each tick requests the same refresh as the F5 menu item.
        /// </summary>
        private void OnEso2PollingTimer(object sender, EventArgs e)
        {
            _presenter.OnFriendsRefresh();
        }

        private void OnFriendListNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Plus/minus glyphs are hidden, so a single click on a node with children toggles it;
            // an empty group does not toggle.
            if(e.Node.Nodes.Count > 0)
            {
                if(e.Node.IsExpanded)
                {
                    CollapseNode(e.Node);
                }
                else
                {
                    ExpandNode(e.Node);
                }
            }

            // A right-click on a friend selects that node first, because the context menu handlers
            // read their target from SelectedNode; right-clicks on the group headers show no menu.
            if(
                e.Button == MouseButtons.Right &&
                e.Node != _friendListTreeView.Nodes[_onlineNodeIndex] && 
                e.Node != _friendListTreeView.Nodes[_offlineNodeIndex])
            {
                _friendListTreeView.SelectedNode = e.Node;
                _friendContextMenuStrip.Show(this, e.X, e.Y);
            }
        }

        /// <summary>
        /// Only the two group nodes are expanded or collapsed; any other node passed in is ignored.
        /// </summary>
        private void ExpandNode(TreeNode node)
        {
            if(
                node == _friendListTreeView.Nodes[_offlineNodeIndex] || 
                node == _friendListTreeView.Nodes[_onlineNodeIndex])
            {
                node.Expand();
            }
        }
    
        private void CollapseNode(TreeNode node)
        {
            if(
                node == _friendListTreeView.Nodes[_offlineNodeIndex] || 
                node == _friendListTreeView.Nodes[_onlineNodeIndex])
            {
                node.Collapse();
            }
        }

        private void OnDeleteFriend(object sender, EventArgs e)
        {
            string name = GetSelectedNodeName();

            // A null name means nothing or a group header is selected, so the key press does
            // nothing. The tree is not changed here; only a Yes answer passes the name to the
            // presenter.
            if(!String.IsNullOrEmpty(name))
            {
                var resManager = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);
                if(
                    MessageBox.Show(
                        this, 
                        String.Format(resManager.GetString("ConfirmFriendDeleteMessage"), name),
                        resManager.GetString("ConfirmFriendDeleteTitle"),
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    _presenter.DeleteFriend(name);
                }
            }
        }

        /// <summary>
        /// Each stats handler follows the same pattern: it resolves the selected friend's name and
        /// skips the presenter call when no friend node is selected.
        /// </summary>
        private void OnAoe3Stats(object sender, EventArgs e)
        {
            string name = GetSelectedNodeName();

            if(!String.IsNullOrEmpty(name))
            {
                _presenter.OnAoe3Stats(name);
            }
        }

        private void OnTwcStats(object sender, EventArgs e)
        {
            string name = GetSelectedNodeName();

            if(!String.IsNullOrEmpty(name))
            {
                _presenter.OnTwcStats(name);
            }
        }

        private void OnTadStats(object sender, EventArgs e)
        {
            string name = GetSelectedNodeName();

            if(!String.IsNullOrEmpty(name))
            {
                _presenter.OnTadStats(name);
            }
        }

        private void OnEsoToolsStats(object sender, EventArgs e)
        {
            string name = GetSelectedNodeName();

            if(!string.IsNullOrEmpty(name))
            {
                _presenter.OnEsoToolsStats(name);
            }
        }

        /// <summary>
        /// Returns null when no node or a group header is selected, and callers treat that as
        /// having no target.
        /// </summary>
        private string GetSelectedNodeName()
        {
            string name = null;

            TreeNode selected = _friendListTreeView.SelectedNode;

            // if the node is not null and is not a group node
            if(
                selected != null &&
                selected != _friendListTreeView.Nodes[_onlineNodeIndex] && 
                selected != _friendListTreeView.Nodes[_offlineNodeIndex])
            {
                // the name follows the last space in the node text
                int index = selected.Text.LastIndexOf(' ');
                // For "[ABC] Bob" LastIndexOf returns 5 and the substring from 6 is "Bob"; for
                // "Bob" it returns -1 and the whole text is kept.
                name = selected.Text.Substring(index + 1);
            }

            return name;
        }

        /// <summary>
        /// Switches a group header to the collapsed image after any collapse, whether from a click
        /// or from code; friend nodes keep their status icon.
        /// </summary>
        private void OnAfterCollapse(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;

            if(
                node == _friendListTreeView.Nodes[_offlineNodeIndex] || 
                node == _friendListTreeView.Nodes[_onlineNodeIndex])
            {
                node.ImageIndex = _collapsedImageIndex;
                node.SelectedImageIndex = _collapsedSelectedImageIndex;
            }
        }

        /// <summary>
        /// Counterpart of OnAfterCollapse; together the two keep the header icon in step with the
        /// group's state.
        /// </summary>
        private void OnAfterExpand(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            
            if(
                node == _friendListTreeView.Nodes[_offlineNodeIndex] || 
                node == _friendListTreeView.Nodes[_onlineNodeIndex])
            {
                node.ImageIndex = _expandedImageIndex;
                node.SelectedImageIndex = _expandedSelectedImageIndex;
            }
        }

        /// <summary>
        /// Subscribed to both SizeChanged and LocationChanged in OnLoad, so a drag or resize saves
        /// settings on each event raised.
        /// </summary>
        private void OnSizeOrLocationChanged(object sender, EventArgs e)
        {
            _presenter.SaveWindowSettings();
        }

        /// <summary>
        /// Disposes the presenter along with the designer components: the timer, tray icon, image
        /// list and both context menus.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(_presenter != null)
                {
                    _presenter.Dispose();
                }

                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FriendList));
            this._friendListTreeView = new System.Windows.Forms.TreeView();
            this._treeImageList = new System.Windows.Forms.ImageList(this.components);
            this._friendsNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this._notifyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._openESO2FriendsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._eso2PollingTimer = new System.Windows.Forms.Timer(this.components);
            this._friendContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._deleteFriendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._aoe3StatsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._twcStatsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._tadStatsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._esoToolsStatsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._notifyContextMenuStrip.SuspendLayout();
            this._friendContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _friendListTreeView
            // 
            this._friendListTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this._friendListTreeView, "_friendListTreeView");
            this._friendListTreeView.ImageList = this._treeImageList;
            this._friendListTreeView.LineColor = System.Drawing.Color.White;
            this._friendListTreeView.Name = "_friendListTreeView";
            this._friendListTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("_friendListTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("_friendListTreeView.Nodes1")))});
            this._friendListTreeView.ShowLines = false;
            this._friendListTreeView.ShowNodeToolTips = true;
            this._friendListTreeView.ShowPlusMinus = false;
            this._friendListTreeView.ShowRootLines = false;
            this._friendListTreeView.Sorted = true;
            this._friendListTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCollapse);
            this._friendListTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnFriendListNodeMouseClick);
            this._friendListTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterExpand);
            // 
            // _treeImageList
            // 
            this._treeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_treeImageList.ImageStream")));
            this._treeImageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this._treeImageList.Images.SetKeyName(0, "buddyIconSmall.bmp");
            this._treeImageList.Images.SetKeyName(1, "buddyIconSmallAway.bmp");
            this._treeImageList.Images.SetKeyName(2, "buddyIconSmallBusy.bmp");
            this._treeImageList.Images.SetKeyName(3, "buddyIconSmallOffline.bmp");
            this._treeImageList.Images.SetKeyName(4, "treeUp.bmp");
            this._treeImageList.Images.SetKeyName(5, "treeDown.bmp");
            this._treeImageList.Images.SetKeyName(6, "mail.bmp");
            // 
            // _friendsNotifyIcon
            // 
            this._friendsNotifyIcon.ContextMenuStrip = this._notifyContextMenuStrip;
            resources.ApplyResources(this._friendsNotifyIcon, "_friendsNotifyIcon");
            this._friendsNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnOpenESO2Friends);
            // 
            // _notifyContextMenuStrip
            // 
            this._notifyContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._openESO2FriendsToolStripMenuItem,
            this._exitToolStripMenuItem});
            this._notifyContextMenuStrip.Name = "_notifyContextMenuStrip";
            resources.ApplyResources(this._notifyContextMenuStrip, "_notifyContextMenuStrip");
            // 
            // _openESO2FriendsToolStripMenuItem
            // 
            resources.ApplyResources(this._openESO2FriendsToolStripMenuItem, "_openESO2FriendsToolStripMenuItem");
            this._openESO2FriendsToolStripMenuItem.Name = "_openESO2FriendsToolStripMenuItem";
            this._openESO2FriendsToolStripMenuItem.Click += new System.EventHandler(this.OnOpenESO2Friends);
            // 
            // _exitToolStripMenuItem
            // 
            this._exitToolStripMenuItem.Name = "_exitToolStripMenuItem";
            resources.ApplyResources(this._exitToolStripMenuItem, "_exitToolStripMenuItem");
            this._exitToolStripMenuItem.Click += new System.EventHandler(this.OnExit);
            // 
            // _eso2PollingTimer
            // 
            this._eso2PollingTimer.Enabled = true;
            this._eso2PollingTimer.Interval = 60000;
            this._eso2PollingTimer.Tick += new System.EventHandler(this.OnEso2PollingTimer);
            // 
            // _friendContextMenuStrip
            // 
            this._friendContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._deleteFriendToolStripMenuItem,
            this._aoe3StatsToolStripMenuItem,
            this._twcStatsToolStripMenuItem,
            this._tadStatsToolStripMenuItem,
            this._esoToolsStatsToolStripMenuItem});
            this._friendContextMenuStrip.Name = "_friendContextMenuStrip";
            resources.ApplyResources(this._friendContextMenuStrip, "_friendContextMenuStrip");
            // 
            // _deleteFriendToolStripMenuItem
            // 
            this._deleteFriendToolStripMenuItem.Name = "_deleteFriendToolStripMenuItem";
            resources.ApplyResources(this._deleteFriendToolStripMenuItem, "_deleteFriendToolStripMenuItem");
            this._deleteFriendToolStripMenuItem.Click += new System.EventHandler(this.OnDeleteFriend);
            // 
            // _aoe3StatsToolStripMenuItem
            // 
            this._aoe3StatsToolStripMenuItem.Name = "_aoe3StatsToolStripMenuItem";
            resources.ApplyResources(this._aoe3StatsToolStripMenuItem, "_aoe3StatsToolStripMenuItem");
            this._aoe3StatsToolStripMenuItem.Click += new System.EventHandler(this.OnAoe3Stats);
            // 
            // _twcStatsToolStripMenuItem
            // 
            this._twcStatsToolStripMenuItem.Name = "_twcStatsToolStripMenuItem";
            resources.ApplyResources(this._twcStatsToolStripMenuItem, "_twcStatsToolStripMenuItem");
            this._twcStatsToolStripMenuItem.Click += new System.EventHandler(this.OnTwcStats);
            // 
            // _tadStatsToolStripMenuItem
            // 
            this._tadStatsToolStripMenuItem.Name = "_tadStatsToolStripMenuItem";
            resources.ApplyResources(this._tadStatsToolStripMenuItem, "_tadStatsToolStripMenuItem");
            this._tadStatsToolStripMenuItem.Click += new System.EventHandler(this.OnTadStats);
            // 
            // _esoToolsStatsToolStripMenuItem
            // 
            this._esoToolsStatsToolStripMenuItem.Name = "_esoToolsStatsToolStripMenuItem";
            resources.ApplyResources(this._esoToolsStatsToolStripMenuItem, "_esoToolsStatsToolStripMenuItem");
            this._esoToolsStatsToolStripMenuItem.Click += new System.EventHandler(this.OnEsoToolsStats);
            // 
            // FriendList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._friendListTreeView);
            this.Name = "FriendList";
            this._notifyContextMenuStrip.ResumeLayout(false);
            this._friendContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// [CreateNew] has ObjectBuilder build a new presenter and inject it here; the setter then
        /// links the presenter back to this view, and that link must exist before OnLoad calls
        /// OnViewReady.
        /// </summary>
        [CreateNew]
        public FriendListPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
