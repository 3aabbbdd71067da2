using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Eso2Friends.Infrastructure.Library.UI
{
    /// <summary>
    /// How the window workspace shows a smart part: its title, and the controls under Keys
    /// ("AcceptButton", "CancelButton") that the window uses for Enter and Esc.
    /// </summary>
    public class WindowSmartPartInfo : ISmartPartInfo
    {
        private string _title;
        private readonly Dictionary<string, object> _keys = new Dictionary<string, object>();

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public Dictionary<string, object> Keys
        {
            get { return _keys; }
        }
    }

    /// <summary>
    /// Shows the smart part in a modal window.
    /// </summary>
    public class DialogSmartPartInfo : WindowSmartPartInfo
    {
    }
}
