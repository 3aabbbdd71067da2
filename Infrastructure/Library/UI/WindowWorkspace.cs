/*
 * Hosts each smart part in a new fixed-border form sized to the control, titled from the info and
 * given its Enter and Esc buttons. The control's Disposed event closes the form, and that handler
 * is taken off again once the form is done, so disposing the control later does not reach a
 * disposed form. A DialogSmartPartInfo blocks the caller until the window closes; any other info
 * shows it and returns at once.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Eso2Friends.Infrastructure.Library.UI
{
    /// <summary>
    /// Shows each smart part in a window of its own, owned by the shell; the window closes when the
    /// smart part is disposed, and closing the window disposes the smart part.
    /// </summary>
    public class WindowWorkspace : IWorkspace
    {
        private readonly IWin32Window _owner;

        public WindowWorkspace(IWin32Window owner)
        {
            _owner = owner;
        }

        public void Show(object smartPart)
        {
            Show(smartPart, new WindowSmartPartInfo());
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = (Control)smartPart;
            // A null or other kind of info falls back to an empty one: no title, no buttons,
            // modeless.
            WindowSmartPartInfo info = smartPartInfo as WindowSmartPartInfo ?? new WindowSmartPartInfo();
            Form form = new Form();
            form.Text = info.Title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            // Read before the control is docked, so the window opens at the control's own size.
            form.ClientSize = control.Size;
            object button;
            if (info.Keys.TryGetValue("AcceptButton", out button))
                form.AcceptButton = (IButtonControl)button;
            if (info.Keys.TryGetValue("CancelButton", out button))
                form.CancelButton = (IButtonControl)button;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);

            EventHandler close = delegate { form.Close(); };
            control.Disposed += close;
            if (info is DialogSmartPartInfo)
            {
                // A form shown with ShowDialog is not disposed when it closes, hence the explicit
                // Dispose once it returns.
                form.ShowDialog(_owner);
                control.Disposed -= close;
                form.Dispose();
            }
            else
            {
                form.FormClosed += delegate
                {
                    control.Disposed -= close;
                    form.Dispose();
                };
                form.Show(_owner);
            }
        }
    }
}
