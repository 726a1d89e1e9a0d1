using System;
using System.Windows.Forms;

namespace SFTCOTPlugin
{
    /// <summary>
    /// This class hosts a Win32 parent window object
    /// for the configuration dialog box
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// This constructor gets called while passing in the
        /// hWindow object received from the "ShowSetting" method
        /// of the plugin.
        /// </summary>
        /// <param name="handle">The hWindow handle</param>
        public WindowWrapper(IntPtr handle)
        {
            // Set the window handle in this object so that
            // we can return it in the interface method for
            // obtaining the hWindow for the modal dialog box
            _hwnd = handle;
        }

        /// <summary>
        /// This class variable holds the IntPtr object
        /// passed into this object via the constructor.
        /// </summary>
        private IntPtr _hwnd;

        /// <summary>
        /// This is the accessor method to get the Win32
        /// window pointer.
        /// </summary>
        public IntPtr Handle
        {
            // Returns the handle given to the constructor, unchanged, so the host window owns any
            // modal dialog or message box shown with this wrapper.
            get
            {
                return _hwnd;
            }
        }
    }
}
