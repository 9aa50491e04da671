using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// While it lives, every keyboard message goes to the filter first; a filter that returns true
    /// swallows it. On Windows this is a low-level keyboard hook (wParam = the message). Mono has
    /// no hook, but its message boxes are managed forms: there a message filter on the WinForms
    /// loop passes the same (code, message, lParam) to the filter.
    /// </summary>
    public class KeyboardInterceptor : IDisposable, IMessageFilter
    {
        public const int HC_ACTION = 0;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        private const int WH_KEYBOARD_LL = 13;

        public delegate bool KeyboardFilter(int code, int wParam, IntPtr lParam);
        private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

        private readonly KeyboardFilter filter;
        private readonly HookProc hookProc;
        private IntPtr hHook = IntPtr.Zero;
        private bool filterAdded;

        public KeyboardInterceptor(bool install, KeyboardFilter filter)
        {
            this.filter = filter;
            hookProc = HookCallback;
            if (install)
                Install();
        }

        public void Install()
        {
            if (hHook != IntPtr.Zero || filterAdded)
                return;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                hHook = SetWindowsHookEx(WH_KEYBOARD_LL, hookProc, GetModuleHandle(null), 0);
            }
            else
            {
                Application.AddMessageFilter(this);
                filterAdded = true;
            }
        }

        public void Uninstall()
        {
            if (hHook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hHook);
                hHook = IntPtr.Zero;
            }
            if (filterAdded)
            {
                Application.RemoveMessageFilter(this);
                filterAdded = false;
            }
        }

        public void Dispose()
        {
            Uninstall();
        }

        private IntPtr HookCallback(int code, IntPtr wParam, IntPtr lParam)
        {
            if (filter != null && filter(code, wParam.ToInt32(), lParam))
                return (IntPtr)1;
            return CallNextHookEx(hHook, code, wParam, lParam);
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            return filter != null && filter(HC_ACTION, m.Msg, m.LParam);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);
        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hHook);
        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hHook, int code, IntPtr wParam, IntPtr lParam);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);
    }
}
