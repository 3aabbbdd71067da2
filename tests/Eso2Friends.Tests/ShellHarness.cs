/*
 * Boots the real ShellApplication in the test process. Each harness copies players.xml to a temp
 * file and starts a QueryServer that reads that copy. It points the default web proxy at the
 * server, so the module's web requests reach it. It then may reset the saved settings, runs the
 * application with a Start that only shows the shell, and pumps messages until the shell is
 * visible. Dispose closes the shell, stops the server and deletes the copy; parallel runs are
 * disabled because Settings.Default and the default proxy are process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Eso2Friends.Friends.Properties;
using Eso2Friends.Infrastructure.Shell;
using Microsoft.Practices.CompositeUI;
using QueryService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eso2Friends.Tests
{
    /// <summary>
    /// The shell started as Main starts it, but shown instead of run, with the module loaded from
    /// the catalog and the query stand-in answering from a copy of players.xml.
    /// </summary>
    public sealed class ShellHarness : IDisposable
    {
        private class TestShellApplication : ShellApplication
        {
            /// <summary>
            /// Showing the shell instead of running a message loop lets Run return to the test
            /// thread; messages are then processed only through Pump.
            /// </summary>
            protected override void Start()
            {
                Shell.Show();
            }
        }

        private readonly QueryServer _server;
        private readonly TestShellApplication _application = new TestShellApplication();

        public ShellHarness(bool clearSettings = true, params string[] friends)
        {
            DataFile = Path.GetTempFileName();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "players.xml"), DataFile, true);
            _server = new QueryServer(DataFile);
            // Start(0) returns the port in use, and routing every web request through it as a
            // proxy sends the module's queries to the local server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + _server.Start(0));

            if (clearSettings)
            {
                // Null clears a list left by an earlier test; a collection is created only when
                // friends are given.
                Settings.Default.FriendList = null;
                if (friends.Length > 0)
                {
                    Settings.Default.FriendList = new System.Collections.Specialized.StringCollection();
                    Settings.Default.FriendList.AddRange(friends);
                }
                // Empty location and size reset any window placement saved by an earlier run.
                Settings.Default.WindowLocation = new System.Drawing.Point();
                Settings.Default.WindowSize = new System.Drawing.Size();
                Settings.Default.Save();
            }

            // Work posted to the UI context then lands on the test thread, where Pump's DoEvents
            // runs it.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _application.Run();
            Pump(() => Shell.Visible);
        }

        public string DataFile { get; private set; }

        public ShellForm Shell { get { return _application.Shell; } }

        /// <summary>
        /// Single throws unless the module added exactly one child work item.
        /// </summary>
        public WorkItem ModuleWorkItem { get { return _application.RootWorkItem.WorkItems.Single(); } }

        public Control FriendList { get { return (Control)ModuleWorkItem.SmartParts.Single(); } }

        public TreeView Tree { get { return (TreeView)FriendList.Controls[0]; } }

        public string Status { get { return StatusLabel.Text; } }

        private ToolStripItem StatusLabel { get { return Shell.Controls.OfType<StatusStrip>().Single().Items[0]; } }

        /// <summary>The tree's group whose heading starts with the word given.</summary>
        public TreeNode Group(string heading)
        {
            // Matches the heading word plus a space, because headings carry a count such as
            // 'Online (1)'.
            return Tree.Nodes.Cast<TreeNode>().Single(node => node.Text.StartsWith(heading + " "));
        }

        public ToolStripMenuItem MenuItem(string text)
        {
            ToolStripMenuItem friends = (ToolStripMenuItem)Shell.MainMenuStrip.Items[0];
            return friends.DropDownItems.Cast<ToolStripMenuItem>().Single(item => item.Text == text);
        }

        public static T Field<T>(object owner, string name)
        {
            // A private instance field is read by name; GetField returns null for an unknown name,
            // so GetValue then throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Marks a player of the stand-in's data online or offline.</summary>
        public void SetPresence(string name, string presence)
        {
            // The file is loaded and saved on each call, so the server sees the change on its next
            // query; Single throws if the name is missing or repeated.
            XDocument data = XDocument.Load(DataFile);
            data.Root.Elements("player").Single(p => (string)p.Attribute("name") == name).SetAttributeValue("presence", presence);
            data.Save(DataFile);
        }

        /// <summary>Refreshes through the menu and waits for the online count in the status strip.</summary>
        public void Refresh()
        {
            // Clearing the label first keeps Pump from returning on the previous refresh's text.
            StatusLabel.Text = string.Empty;
            MenuItem("Refresh").PerformClick();
            Pump(() => Status.StartsWith("Users online"));
        }

        /// <summary>Processes the UI thread's messages until the condition holds.</summary>
        public static void Pump(Func<bool> condition)
        {
            // A 20-second limit turns a hang into a failed assertion instead of a stuck run.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting on the UI");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs the action on the next window the shell opens, while it is shown modally.</summary>
        public void OnNextDialog(Action<Form> action)
        {
            // A timer is needed because the triggering click blocks in ShowDialog, and its ticks
            // keep firing inside the modal loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Picks the first visible modal form that is not the shell; until one appears the
                // tick does nothing.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != Shell && form.Visible && form.Modal);
                if (dialog == null)
                    return;
                // Disposed before the action runs, so it fires only once even if the action opens
                // another window.
                timer.Dispose();
                action(dialog);
            };
            timer.Start();
        }

        public void Dispose()
        {
            // The restart test relies on the window placement being saved when the shell is
            // disposed here.
            Shell.Dispose();
            _server.Stop();
            File.Delete(DataFile);
        }
    }
}
