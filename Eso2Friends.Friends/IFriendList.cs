/*
 * View contract for the friend list: entries are added as online or offline with a clan, then
 * removed or given tooltips by name. It also starts and stops a timer, and exposes the parent
 * form's location, size and normal-state flag. The Invoke overloads let code running elsewhere run
 * delegates through the view.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Eso2Friends.Friends
{
    public interface IFriendList
    {
        #region Properties

        ToolStripItem FriendsToolStripMenuItem { get; }

        Point ParentFormLocation { get; set; }

        Size ParentFormSize { get; set; }

        bool IsFormWindowStateNormal { get; }

        #endregion

        #region Methods

        void ShowWaitCursor();

        void ShowDefaultCursor();

        void AddOnlineFriend(string friend, string clan);

        void AddOfflineFriend(string friend, string clan);

        void RemoveFriend(string name);

        void SetFriendTooltip(string name, string tooltip);

        void StartTimer();

        void StopTimer();

        object Invoke(System.Delegate method);

        object Invoke(System.Delegate method, params object[] args);

        #endregion

    }

}
