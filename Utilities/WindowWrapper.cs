using System;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// This class is used to define the owner window for a new Dialog (Treeview Dialog).
    /// This is done because it is not possible to set the parent of a Dialog or Form to a variable.
    /// It is only possible to inherit from the Form and than change the owner.
    /// </summary>
    internal class WindowWrapper : IWin32Window
    {

        /// <summary>
        /// Wraps a raw window handle so it can be passed wherever an IWin32Window owner is
        /// expected, such as ShowDialog.
        /// </summary>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        private IntPtr _hwnd;
    }
}
