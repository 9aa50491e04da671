using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalroRix.Shared.GUI.Forms
{
    public class CbtEventArgs : EventArgs
    {
        public CbtEventArgs(IntPtr handle, string className)
        {
            Handle = handle;
            ClassName = className;
            // #32770 is the window class of system dialogs (message boxes).
            IsDialogWindow = className == "#32770";
        }

        public IntPtr Handle { get; }
        public string ClassName { get; }
        public bool IsDialogWindow { get; }
    }

    /// <summary>
    /// WH_CBT hook on the calling thread: reports windows created, destroyed and activated.
    /// Windows only: Mono has no SetWindowsHookEx, and its message boxes are managed forms with no
    /// native dialog to hook, so there Install and Uninstall do nothing.
    /// </summary>
    public class LocalCbtHook
    {
        public delegate void CbtEventHandler(object sender, CbtEventArgs e);

        public event CbtEventHandler WindowCreated;
        public event CbtEventHandler WindowDestroyed;
        public event CbtEventHandler WindowActivated;

        private const int WH_CBT = 5;
        private const int HCBT_ACTIVATE = 5;
        private const int HCBT_CREATEWND = 3;
        private const int HCBT_DESTROYWND = 4;

        private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

        private readonly HookProc hookProc;
        private IntPtr hHook = IntPtr.Zero;

        public LocalCbtHook()
        {
            hookProc = CbtProc;
        }

        public bool IsInstalled => hHook != IntPtr.Zero;

        public void Install()
        {
            if (IsInstalled || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            hHook = SetWindowsHookEx(WH_CBT, hookProc, IntPtr.Zero, GetCurrentThreadId());
        }

        public void Uninstall()
        {
            if (!IsInstalled)
                return;
            UnhookWindowsHookEx(hHook);
            hHook = IntPtr.Zero;
        }

        private IntPtr CbtProc(int code, IntPtr wParam, IntPtr lParam)
        {
            switch (code)
            {
                case HCBT_CREATEWND:
                    WindowCreated?.Invoke(this, new CbtEventArgs(wParam, GetClassName(wParam)));
                    break;
                case HCBT_DESTROYWND:
                    WindowDestroyed?.Invoke(this, new CbtEventArgs(wParam, GetClassName(wParam)));
                    break;
                case HCBT_ACTIVATE:
                    WindowActivated?.Invoke(this, new CbtEventArgs(wParam, GetClassName(wParam)));
                    break;
            }
            return CallNextHookEx(hHook, code, wParam, lParam);
        }

        private static string GetClassName(IntPtr hwnd)
        {
            StringBuilder name = new StringBuilder(256);
            GetClassName(hwnd, name, name.Capacity);
            return name.ToString();
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);
        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hHook);
        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hHook, int code, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetClassName(IntPtr hwnd, StringBuilder lpClassName, int nMaxCount);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
    }
}
