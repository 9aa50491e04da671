using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ZalroRix.Shared.SDK
{
    /// <summary>
    /// The user32 window functions the parts call. They act on native windows of other processes and
    /// on the Windows input queue, which have no managed meaning: outside Windows (Mono) no window is
    /// found and the calls do nothing and return false.
    /// </summary>
    public static class User32
    {
        private static readonly bool hasUser32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "AttachThreadInput")]
        private static extern bool NativeAttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
        private static extern int NativeFindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool NativeShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern bool NativeGetWindowRect(IntPtr hWnd, ref Rectangle lpRect);

        /// <summary>
        /// Shares the input state (cursor, focus) of one thread with another.
        /// </summary>
        public static bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach)
        {
            return hasUser32 && NativeAttachThreadInput(idAttach, idAttachTo, fAttach);
        }

        /// <summary>
        /// The handle of the top-level window with this class and/or title, 0 if there is none.
        /// </summary>
        public static int FindWindow(string lpClassName, string lpWindowName)
        {
            return hasUser32 ? NativeFindWindow(lpClassName, lpWindowName) : 0;
        }

        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            return hasUser32 && NativeShowWindow(hWnd, nCmdShow);
        }

        /// <summary>
        /// The window's RECT (left, top, right, bottom) written into the four fields of the rectangle.
        /// </summary>
        public static bool GetWindowRect(IntPtr hWnd, ref Rectangle lpRect)
        {
            return hasUser32 && NativeGetWindowRect(hWnd, ref lpRect);
        }
    }
}
