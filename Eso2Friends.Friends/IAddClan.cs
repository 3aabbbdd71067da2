/*
 * View contract for a clan-entry dialog: the entered clan name, window setup, cursor switching
 * around slow work, and error display.
 */
using System.Resources;
using System.Windows.Forms;
using Eso2Friends.Infrastructure.Library.UI;

namespace Eso2Friends.Friends
{
    public interface IAddClan
    {
        #region Properties

        string ClanName { get; set; }

        #endregion

        #region Methods

        void InitSmartPartInfo(WindowSmartPartInfo info);

        void ShowWaitCursor();

        void ShowDefaultCursor();

        void ShowError(string message);

        #endregion
    }

}
