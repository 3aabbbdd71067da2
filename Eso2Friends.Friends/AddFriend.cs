/*
 * Dialog view for entering a friend's name that leaves all logic to its presenter. The Presenter
 * setter links both objects, loading calls OnViewReady and clicking OK calls OnOK. When the name
 * box is validated, the presenter's returned text is set as the box's error. Cancel does not cause
 * validation, so clicking it does not trigger the presenter's name check.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Eso2Friends.Infrastructure.Library.UI;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Eso2Friends.Friends
{
    [SmartPart]
    public partial class AddFriend : UserControl, IAddFriend
    {
        #region Fields

        private AddFriendPresenter _presenter;

        #endregion

        #region Properties

        public string FriendName { get { return _friendName.Text; } set { _friendName.Text = value; } }

        #endregion

        public AddFriend() { InitializeComponent(); }

        /// <summary>
        /// Needs the Presenter setter to have run before the control loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// OK and Cancel become the window's accept and cancel buttons; the title comes from the
        /// assembly's resources.
        /// </summary>
        public void InitSmartPartInfo(WindowSmartPartInfo info)
        {
            ResourceManager rm = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);
            info.Keys["AcceptButton"] = _ok;
            info.Keys["CancelButton"] = _cancel;
            info.Title = rm.GetString("DialogTitleAddFriend");
        }

        public void ShowWaitCursor()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ShowDefaultCursor()
        {
            Cursor = Cursors.Default;
        }

        public void ShowError(string message)
        {
            _errorProvider.SetError(_friendName, message);
        }

        #region Event Handlers

        private void OnOK(object sender, EventArgs e) { _presenter.OnOK(); }

        private void OnFriendNameValidated(object sender, EventArgs e)
        {
            // An empty returned string clears the error icon.
            _errorProvider.SetError(_friendName, _presenter.ValidateFriendName());
        }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null) _presenter.Dispose();
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        [CreateNew]
        public AddFriendPresenter Presenter
        {
            set { _presenter = value; _presenter.View = this; }
        }
    }
}
