/*
 * Runs the shell through FormShellApplication and, in AfterShellCreated, registers the menu strip
 * and both workspaces in the root WorkItem before any module loads, so modules can find them by
 * these names.
 */
using System;
using System.Windows.Forms;
using Eso2Friends.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Eso2Friends.Infrastructure.Shell
{
    /// <summary>
    /// Starts the shell and registers its sites and workspaces before the modules load.
    /// </summary>
    public class ShellApplication : FormShellApplication<WorkItem, ShellForm>
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            new ShellApplication().Run();
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();

            RootWorkItem.UIExtensionSites.RegisterSite("MainMenu", Shell.MainMenuStrip);
            RootWorkItem.Workspaces.Add(Shell.Workspace, "Workspace");
            RootWorkItem.Workspaces.Add(new WindowWorkspace(Shell), "ModalWindows");
        }
    }
}
