using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public delegate void MouseHookEventHandler(object sender, MouseHookEventArgs e);

    /// <summary>
    /// Mouse messages as the hook reports them (the WM_ values).
    /// </summary>
    public enum MouseMessages
    {
        Unknown = 0,
        MouseMove = 0x0200,
        LButtonDown = 0x0201,
        LButtonUp = 0x0202,
        LButtonDblClk = 0x0203,
        RButtonDown = 0x0204,
        RButtonUp = 0x0205,
        RButtonDblClk = 0x0206,
        MButtonDown = 0x0207,
        MButtonUp = 0x0208,
        MButtonDblClk = 0x0209,
        MouseWheel = 0x020A,
        XButtonDown = 0x020B,
        XButtonUP = 0x020C,
        XButtonDblClk = 0x020D
    }

    /// <summary>
    /// WM_NCHITTEST results carried in the hook's MOUSEHOOKSTRUCT.
    /// </summary>
    public enum HitTestCodes
    {
        Error = -2,
        Transparent = -1,
        Nowhere = 0,
        Client = 1,
        Caption = 2,
        SysMenu = 3,
        Size = 4,
        Menu = 5,
        HScroll = 6,
        VScroll = 7,
        MinButton = 8,
        MaxButton = 9,
        Left = 10,
        Right = 11,
        Top = 12,
        TopLeft = 13,
        TopRight = 14,
        Bottom = 15,
        BottomLeft = 16,
        BottomRight = 17,
        Border = 18,
        Close = 20,
        Help = 21
    }

    /// <summary>
    /// Thread mouse hook. Windows and Mono alike see the mouse messages of the hooked thread through
    /// a message filter on the WinForms message loop (managed code: Mono has no SetWindowsHookEx);
    /// each one is handed on as the MOUSEHOOKSTRUCT a WH_MOUSE hook would receive.
    /// </summary>
    public class WindowsHook : Component, IMessageFilter
    {
        private bool hooked;

        public WindowsHook()
        {
        }

        public WindowsHook(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>0 = the calling thread.</summary>
        public int ThreadID { get; set; }

        public event MouseHookEventHandler MouseHook;

        public void HookCurrentThread()
        {
            if (!hooked)
            {
                Application.AddMessageFilter(this);
                hooked = true;
            }
        }

        public void Unhook()
        {
            if (hooked)
            {
                Application.RemoveMessageFilter(this);
                hooked = false;
            }
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (MouseHook != null && m.Msg >= (int)MouseMessages.MouseMove && m.Msg <= (int)MouseMessages.XButtonDblClk)
            {
                System.Drawing.Point screen = Control.MousePosition;
                MouseHookStruct data = new MouseHookStruct { x = screen.X, y = screen.Y, hwnd = m.HWnd, hitTestCode = (int)HitTestCodes.Client };
                IntPtr lparam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MouseHookStruct)));
                try
                {
                    Marshal.StructureToPtr(data, lparam, false);
                    MouseHook?.Invoke(this, new MouseHookEventArgs((IntPtr)m.Msg, lparam));
                }
                finally
                {
                    Marshal.FreeHGlobal(lparam);
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            Unhook();
            base.Dispose(disposing);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MouseHookStruct
        {
            public int x;
            public int y;
            public IntPtr hwnd;
            public int hitTestCode;
            public IntPtr extraInfo;
        }
    }
}
