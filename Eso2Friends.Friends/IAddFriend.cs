/*
 * View contract driven by AddFriendPresenter, which reads and overwrites FriendName, toggles the
 * wait cursor around the service lookup and passes validation failures to ShowError.
 */
using System.Resources;
using System.Windows.Forms;
using Eso2Friends.Infrastructure.Library.UI;

namespace Eso2Friends.Friends
{
    public interface IAddFriend
    {
        #region Properties

        string FriendName { get; set; }

        #endregion

        #region Methods

        void InitSmartPartInfo(WindowSmartPartInfo info);

        void ShowWaitCursor();

        void ShowDefaultCursor();

        void ShowError(string message);

        #endregion
    }

}
