/*
 * Builds the main window in code and exposes its deck workspace to the shell application. The form
 * is built by the root WorkItem, so OnStatusUpdate is joined to the "StatusUpdate" topic and sets
 * the status label on the UI thread.
 */
using System.Windows.Forms;
using Eso2Friends.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Eso2Friends.Infrastructure.Shell
{
    /// <summary>
    /// The main window: a menu for the modules, the workspace that shows their views, and a status
    /// strip.
    /// </summary>
    public class ShellForm : Form
    {
        private readonly DeckWorkspace _workspace = new DeckWorkspace();
        private readonly StatusStrip _statusStrip = new StatusStrip();
        private readonly ToolStripStatusLabel _statusLabel = new ToolStripStatusLabel();

        public ShellForm()
        {
            Text = "Friends";
            ClientSize = new System.Drawing.Size(300, 450);
            _workspace.Dock = DockStyle.Fill;
            _statusStrip.Items.Add(_statusLabel);
            MainMenuStrip = new MenuStrip();
            // The Fill workspace is added first so that it docks last, taking only the space left
            // by the status strip and the menu added after it.
            Controls.Add(_workspace);
            Controls.Add(_statusStrip);
            Controls.Add(MainMenuStrip);
        }

        public DeckWorkspace Workspace
        {
            get { return _workspace; }
        }

        [EventSubscription("StatusUpdate", ThreadOption.UserInterface)]
        public void OnStatusUpdate(object sender, EventArgs<string> eventArgs)
        {
            _statusLabel.Text = eventArgs.Data;
        }
    }
}
