using System;
using System.Windows.Forms;
using Eso2Friends.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Resources;

namespace Eso2Friends.Friends
{
    [SmartPart]
    public partial class AddClan : UserControl, IAddClan
    {
        private AddClanPresenter _presenter;

        public AddClan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The presenter is injected through Presenter before the control loads, so _presenter is
        /// set by the time this runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // let the presenter know the form is loaded
            _presenter.OnViewReady();

            base.OnLoad(e);
        }

        #region IAddClan

        public string ClanName
        {
            get
            {
                return _clanName.Text;
            }

            set
            {
                _clanName.Text = value;
            }
        }

        /// <summary>
        /// Maps Enter and Escape to the OK and Cancel buttons of the hosting dialog, and sets its
        /// localised title.
        /// </summary>
        public void InitSmartPartInfo(WindowSmartPartInfo info)
        {
            var resManager = new ResourceManager("Eso2Friends.Friends.Resources", GetType().Assembly);

            info.Keys["AcceptButton"] = _ok;
            info.Keys["CancelButton"] = _cancel;
            info.Title = resManager.GetString("DialogTitleAddClan");
        }

        public void ShowWaitCursor()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ShowDefaultCursor()
        {
            Cursor = Cursors.Default;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs after the text box loses focus. Cancel does not cause validation, so closing the
        /// dialog skips this check. The presenter's result is shown as the error text.
        /// </summary>
        private void OnClanNameValidated(object sender, EventArgs e)
        {
            _errorProvider.SetError(_clanName, _presenter.ValidateClanName());
        }

        private void OnOK(object sender, EventArgs e)
        {
            _presenter.OnOK();
        }

        #endregion

        #region Other

        /// <summary>
        /// ObjectBuilder creates the presenter and links it back to this view.
        /// </summary>
        [CreateNew]
        public AddClanPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion
    }

}
