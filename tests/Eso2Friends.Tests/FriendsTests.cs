/*
 * Drives the friends module end to end through a ShellHarness. Each test starts the shell against
 * a fresh copy of the player data, and may seed the saved friend list. It then clicks menu items,
 * fills modal dialogs and reads the tree and status strip. Results of a refresh arrive later, so
 * assertions follow harness.Refresh or ShellHarness.Pump rather than the click itself. Tests that
 * open a dialog register OnNextDialog before clicking, because the click does not return until the
 * queued action closes the dialog.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Eso2Friends.Friends.Properties;
using Xunit;

namespace Eso2Friends.Tests
{
    /// <summary>
    /// The friends list, driven through the shell's menu and dialogs.
    /// </summary>
    public class FriendsTests
    {
        [Fact]
        public void StartShowsTheFriendListAndItsMenuInTheShell()
        {
            using (ShellHarness harness = new ShellHarness())
            {
                // The friend list control must be hosted in the shell's workspace, not merely
                // created by the module.
                Assert.Same(harness.Shell.Workspace, harness.FriendList.Parent);
                Assert.Equal("Friends", harness.Shell.MainMenuStrip.Items[0].Text);
                Assert.Equal(new[] { "Add friend...", "Remove selected..", "Add clan...", "Refresh" },
                    ((ToolStripMenuItem)harness.Shell.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));
                // With no saved friends and no refresh yet, both group nodes already exist with
                // zero counts, Offline first.
                Assert.Equal(new[] { "Offline (0)", "Online (0)" }, harness.Tree.Nodes.Cast<TreeNode>().Select(node => node.Text));
            }
        }

        [Fact]
        public void RefreshListsFriendsInTheirGroupsWithTooltipsAndTheOnlineCount()
        {
            using (ShellHarness harness = new ShellHarness(true, "Alderon", "Elric", "Ghost"))
            {
                // Refresh returns only once the status label starts with 'Users online', and the
                // assertions below treat that as the end of the refresh.
                harness.Refresh();

                TreeNode online = harness.Group("Online");
                TreeNode offline = harness.Group("Offline");
                Assert.Equal("Online (1)", online.Text);
                // Friend nodes are keyed by the bare name, so Nodes[name] finds them even though
                // an online friend's text carries the clan abbreviation in brackets.
                Assert.Equal("[OAK] Alderon", online.Nodes["Alderon"].Text);
                Assert.StartsWith("Alderon\nLast login: ", online.Nodes["Alderon"].ToolTipText);
                Assert.EndsWith("Second expansion: supremacy 1760, treaty 1455, deathmatch 1380", online.Nodes["Alderon"].ToolTipText);
                // A name the service does not know is listed offline, with no clan and no tooltip.
                Assert.Equal("Offline (2)", offline.Text);
                Assert.Equal(new[] { "Elric", "Ghost" }, offline.Nodes.Cast<TreeNode>().Select(node => node.Text));
                // The status shows every online player the service knows, not only friends: one
                // friend is online here, yet it reads 2.
                Assert.Equal("Users online: 2", harness.Status);
            }
        }

        [Fact]
        public void FriendsAllOfflineStayUnderOfflineUntilOneComesOnline()
        {
            using (ShellHarness harness = new ShellHarness(true, "Brisa", "Elric"))
            {
                harness.Refresh();
                Assert.Equal("Offline (2)", harness.Group("Offline").Text);
                Assert.Empty(harness.Group("Online").Nodes);

                // SetPresence rewrites the data file the query server reads, so the next Refresh
                // sees the change without restarting the shell.
                harness.SetPresence("Brisa", "online");
                harness.Refresh();
                Assert.Equal(new[] { "[OAK] Brisa" }, harness.Group("Online").Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal(new[] { "Elric" }, harness.Group("Offline").Nodes.Cast<TreeNode>().Select(node => node.Text));
                // Group headings are recounted on each refresh, dropping from 2 to 1 as one friend
                // moves online.
                Assert.Equal("Offline (1)", harness.Group("Offline").Text);
            }
        }

        [Fact]
        public void ThePollingTimerRefreshes()
        {
            using (ShellHarness harness = new ShellHarness(true, "Corvin"))
            {
                // Shortening the private polling interval to 100 ms lets the timer alone refresh
                // the list within Pump's 20-second limit; the test never clicks Refresh.
                ShellHarness.Field<Timer>(harness.FriendList, "_eso2PollingTimer").Interval = 100;
                ShellHarness.Pump(() => harness.Group("Online").Nodes.ContainsKey("Corvin") && harness.Status == "Users online: 2");
            }
        }

        [Fact]
        public void AddFriendChecksTheNameAndSavesTheStoredSpelling()
        {
            using (ShellHarness harness = new ShellHarness(true, "Corvin"))
            {
                string[] errors = null;
                // Queued before the click, since PerformClick does not return until the modal
                // dialog closes.
                harness.OnNextDialog(dialog =>
                {
                    Assert.Equal("Add friend", dialog.Text);
                    // Three inputs in turn: empty, unknown, and an existing friend in different
                    // case, each giving one error text.
                    errors = Validate(dialog, "", "Nobody", "corvin");
                    NameBox(dialog).Text = "brisa";
                    // The lowercase name is accepted, and the saved list gets the spelling the
                    // service stores.
                    dialog.AcceptButton.PerformClick();
                });
                harness.MenuItem("Add friend...").PerformClick();

                Assert.Equal(new[]
                {
                    "You must enter the name of the friend you would like to add.",
                    "Player 'Nobody' was not found.",
                    "You are already friends with that person!"
                }, errors);
                Assert.Equal(new[] { "Corvin", "Brisa" }, Settings.Default.FriendList.Cast<string>());
                // The tree fills in after the add completes, so the test waits for the node rather
                // than asserting at once.
                ShellHarness.Pump(() => harness.Group("Offline").Nodes.ContainsKey("Brisa"));
            }
        }

        [Fact]
        public void AddClanAddsTheMembersNotYetFriends()
        {
            using (ShellHarness harness = new ShellHarness(true, "Alderon"))
            {
                string[] errors = null;
                harness.OnNextDialog(dialog =>
                {
                    errors = Validate(dialog, "", "Nobody");
                    // Clan lookup ignores case, and only the member not already a friend is
                    // appended to the saved list.
                    NameBox(dialog).Text = "iron oaks";
                    dialog.AcceptButton.PerformClick();
                });
                harness.MenuItem("Add clan...").PerformClick();

                Assert.Equal(new[] { "You must enter the name of the clan you would like to add.", "Clan 'Nobody' was not found." }, errors);
                Assert.Equal(new[] { "Alderon", "Brisa" }, Settings.Default.FriendList.Cast<string>());
                ShellHarness.Pump(() => harness.Group("Offline").Nodes.ContainsKey("Brisa"));
            }
        }

        [Fact]
        public void RemoveAsksAndRemovesTheSelectedFriend()
        {
            using (ShellHarness harness = new ShellHarness(true, "Alderon", "Elric"))
            {
                harness.Refresh();
                // Removal works on the selected tree node, so one is selected first.
                harness.Tree.SelectedNode = harness.Group("Online").Nodes["Alderon"];
                string title = null;
                harness.OnNextDialog(box =>
                {
                    title = box.Text;
                    // The confirmation is a message box; any '&' mnemonic is stripped before
                    // matching the 'Yes' button.
                    box.Controls.OfType<Button>().Single(button => button.Text.Replace("&", "") == "Yes").PerformClick();
                });
                harness.MenuItem("Remove selected..").PerformClick();

                Assert.Equal("Delete friends", title);
                Assert.Equal(new[] { "Elric" }, Settings.Default.FriendList.Cast<string>());
                // The heading is checked straight after the click, with no refresh or pumping, so
                // removal updates the count at once.
                Assert.Equal("Online (0)", harness.Group("Online").Text);
            }
        }

        [Fact]
        public void TheWindowComesBackInPlaceOnTheNextStart()
        {
            using (ShellHarness harness = new ShellHarness())
            {
                harness.Shell.Size = new Size(260, 480);
                harness.Shell.Location = new Point(140, 60);
            }
            // Reload drops the in-memory values, so the second shell must read what the first one
            // persisted when it was disposed.
            Settings.Default.Reload();
            // Passing false keeps the saved placement instead of resetting it to empty.
            using (ShellHarness harness = new ShellHarness(false))
            {
                Assert.Equal(new Point(140, 60), harness.Shell.Location);
                Assert.Equal(new Size(260, 480), harness.Shell.Size);
            }
        }

        [Fact]
        public void TheTrayIconOpensAndExits()
        {
            using (ShellHarness harness = new ShellHarness())
            {
                NotifyIcon icon = ShellHarness.Field<NotifyIcon>(harness.FriendList, "_friendsNotifyIcon");
                Assert.True(icon.Visible);
                harness.Shell.Hide();

                // The first tray menu item shows the hidden shell again.
                icon.ContextMenuStrip.Items[0].PerformClick();
                Assert.True(harness.Shell.Visible);

                // The second item exits, which leaves the shell disposed.
                icon.ContextMenuStrip.Items[1].PerformClick();
                Assert.True(harness.Shell.IsDisposed);
            }
        }

        private static TextBox NameBox(Form dialog)
        {
            // The name box is found inside the dialog's first control, which also holds the error
            // provider that Validate reads.
            return dialog.Controls[0].Controls.OfType<TextBox>().Single();
        }

        /// <summary>Validates each name in the dialog's text box and returns the error icon's texts.</summary>
        private static string[] Validate(Form dialog, params string[] names)
        {
            TextBox box = NameBox(dialog);
            // The ErrorProvider is a private field of the text box's parent, read by reflection.
            ErrorProvider provider = ShellHarness.Field<ErrorProvider>(box.Parent, "_errorProvider");
            return names.Select(name =>
            {
                box.Text = name;
                // ValidateChildren runs the box's validation, which sets or clears the error;
                // GetError returns an empty string when the name passed.
                dialog.ValidateChildren();
                return provider.GetError(box);
            }).ToArray();
        }
    }
}
