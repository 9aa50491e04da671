using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// A window handle as an IWin32Window, to own message boxes and dialogs shown from code that
    /// only holds the handle.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
