/*
 * Shows a standard message box with an extra check box, injected through a local CBT window hook.
 * The state of that check box is remembered per key in the GlobalSettings profile section
 * "MsgBoxCheck". If the key was stored as true, Show returns the caller's default result without
 * showing anything. Otherwise Show installs the hook around MessageBox.Show: WndCreated captures
 * the dialog handle, WndActivated enlarges the dialog and adds the check box once, and
 * WndDestroyed reads the check state into m_bCheck, which Show then writes back. These handlers
 * share the handle and flag fields, so one instance serves one box at a time.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
namespace ZalroRix.Shared.GUI.Forms
{
    public class MsgBoxCheck : IDisposable
    {
        #region variables

        /// <summary>
        /// Its events drive the check box; it is installed only for the duration of a Show call.
        /// </summary>
        protected LocalCbtHook m_cbt;
        /// <summary>
        /// Set once WndActivated starts building the check box, so later activations do nothing;
        /// cleared when a dialog is created or destroyed.
        /// </summary>
        protected bool m_bInit;
        /// <summary>
        /// Records whether the user left the box checked; it is reset on each Show and only
        /// WndDestroyed ever sets it to true.
        /// </summary>
        protected bool m_bCheck;
        protected string m_strCheck;
        /// <summary>
        /// When set, the message box is owned by this window.
        /// </summary>
        public IWin32Window parentWindow = null;

        #endregion

        #region interop

        [DllImport("user32.dll")]
        protected static extern void DestroyWindow(IntPtr hwnd);
        [DllImport("user32.dll")]
        protected static extern IntPtr GetDlgItem(IntPtr hwnd, int id);
        /// <summary>
        /// RECT and POINT are classes with sequential layout, so these calls receive a pointer to
        /// the instance and fill its fields in place.
        /// </summary>
        [DllImport("user32.dll")]
        protected static extern int GetWindowRect(IntPtr hwnd, RECT rc);
        [DllImport("user32.dll")]
        protected static extern int GetClientRect(IntPtr hwnd, RECT rc);
        [DllImport("user32.dll")]
        protected static extern void MoveWindow(IntPtr hwnd, int x, int y, int nWidth, int nHeight, bool bRepaint);
        [DllImport("user32.dll")]
        protected static extern int ScreenToClient(IntPtr hwnd, POINT pt);
        [DllImport("user32.dll", EntryPoint = "MessageBox")]
        protected static extern int _MessageBox(IntPtr hwnd, string text, string caption, int options);
        [DllImport("user32.dll")]
        protected static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        protected static extern IntPtr CreateWindowEx(int dwExStyle, string lpClassName,
                 string lpWindowName, int dwStyle, int x, int y, int nWidth,
                 int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance,
                 IntPtr lpParam);

        #endregion

        #region constructors

        public MsgBoxCheck()
        {
            m_cbt = new LocalCbtHook();
            m_cbt.WindowCreated += new LocalCbtHook.CbtEventHandler(WndCreated);
            m_cbt.WindowDestroyed += new LocalCbtHook.CbtEventHandler(WndDestroyed);
            m_cbt.WindowActivated += new LocalCbtHook.CbtEventHandler(WndActivated);
        }

        /// <summary>
        /// Removes the window hook should a message box still have it installed.
        /// </summary>
        public void Dispose()
        {
            m_cbt.Uninstall();
        }

        #endregion

        #region message box overloads

        /// <summary>
        /// dr is returned unseen when the stored setting is true; otherwise it is replaced by the
        /// user's answer. A missing setting counts as false. After each shown box the key is
        /// rewritten with the check state, so a later call skips the box only if it was checked.
        /// </summary>
        public DialogResult Show(string strKey, DialogResult dr, string strCheck, string strText, string strTitle, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // retrieve the last settings for this check box
            bool? bLastSetting = GlobalSettings.GetProfileBool("MsgBoxCheck", strKey, false);
            if (bLastSetting.HasValue && bLastSetting.Value)
            {
                // return existing dialog result since checkbox was true last time
                return dr;
            }
            else
            {
                // set text for check box
                m_strCheck = strCheck;
                m_bCheck = false;
                // Clearing the handle lets WndActivated create a fresh check box for this message
                // box.
                m_hwndBtn = IntPtr.Zero;

                // call hook
                m_cbt.Install();

                if (parentWindow != null)
                    dr = MessageBox.Show(parentWindow, strText, strTitle, buttons, icon);
                else
                    dr = MessageBox.Show(strText, strTitle, buttons, icon);

                // clean up
                m_cbt.Uninstall();
                
                // store the user's preferences for next time
                GlobalSettings.WriteProfileBool("MsgBoxCheck", strKey, m_bCheck);

                return dr;
            }
        }
        public DialogResult Show(string strKey, DialogResult dr, string strCheck, string strText, string strTitle, MessageBoxButtons buttons)
        {
            return Show(strKey, dr, strCheck, strText, strTitle, buttons, MessageBoxIcon.None);
        }
        public DialogResult Show(string strKey, DialogResult dr, string strCheck, string strText, string strTitle)
        {
            return Show(strKey, dr, strCheck, strText, strTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
        }
        public DialogResult Show(string strKey, DialogResult dr, string strCheck, string strText)
        {
            return Show(strKey, dr, strCheck, strText, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        #endregion

        #region hook event handlers

        private void WndCreated(object sender, CbtEventArgs e)
        {
            // if a dialog window was created, try and put a check box on it
            if (e.IsDialogWindow)
            {
                m_bInit = false;
                // Stores the dialog handle so the other handlers ignore every other window.
                m_hwnd = e.Handle;
            }
        }
        private void WndDestroyed(object sender, CbtEventArgs e)
        {
            // if our dialog window was destroyed, remember if the check box was checked
            if (e.Handle == m_hwnd)
            {
                m_bInit = false;
                m_hwnd = System.IntPtr.Zero;
                // The state is read from the check box while the dialog is being destroyed,
                // because Show needs it after MessageBox.Show returns.
                int iRet = (int)SendMessage(m_hwndBtn, BM_GETCHECK, IntPtr.Zero, IntPtr.Zero);
                if (iRet == BST_CHECKED)
                {
                    m_bCheck = true;
                }
            }
        }
        private void WndActivated(object sender, CbtEventArgs e)
        {
            // bail if we aren't the right window
            if (m_hwnd != e.Handle)
                return;
            // The check box is built once per dialog: this is skipped if one already exists or
            // building has begun.
            if (m_hwndBtn != IntPtr.Zero)
                return;
            if (m_bInit)
                return;

            m_bInit = true;

            // try and find the message text to mimic its font
            IntPtr hfnt;
            IntPtr _hwnd = GetDlgItem(m_hwnd, 65535);
            if (_hwnd != IntPtr.Zero)
                hfnt = SendMessage(_hwnd, WM_GETFONT, IntPtr.Zero, IntPtr.Zero);
            else
                hfnt = SendMessage(m_hwnd, WM_GETFONT, IntPtr.Zero, IntPtr.Zero);

            float nButtonHeight = 20;
            try
            {
                // FromHfont throws for an unusable handle, in which case the height stays at 20.
                nButtonHeight = Font.FromHfont(hfnt).GetHeight();
            }
            catch { }

            int nLeft = 0;

            // try and find the left edge of the icon to align our check box
            _hwnd = GetDlgItem(m_hwnd, 20);
            if (_hwnd != IntPtr.Zero)
            {

                RECT rcm = new RECT();
                GetWindowRect(_hwnd, rcm);

                POINT pt = new POINT();
                pt.x = rcm.left;
                pt.y = rcm.top;
                ScreenToClient(m_hwnd, pt);

                nLeft = pt.x;
            }
            else
            {
                // Without an icon, the check box is indented by one line height, for example 20
                // pixels.
                nLeft = (int)nButtonHeight;
            }

            // get the client rect of the entire dialog window so we can resize it
            RECT rcClient = new RECT();
            GetClientRect(m_hwnd, rcClient);

            // This is measured before the resize, so it is the old client height and the check box
            // lands in the newly added strip.
            int nBottomClient = rcClient.bottom - rcClient.top;

            // get the window rect of the entire dialog window so we can resize it
            RECT rc = new RECT();
            GetWindowRect(m_hwnd, rc);
            // Grows the window by three line heights. With a height of 20 the window gains 60
            // pixels; the check box starts 20 pixels below the old client bottom, is 20 high, and
            // leaves 20 below it.
            MoveWindow(m_hwnd, rc.left, rc.top,
                       rc.right - rc.left,
                       (rc.bottom - rc.top) + (int)nButtonHeight * 3,
                       true);

            // create a new check box button
            int dwStyle = WS_VISIBLE | WS_CHILD | WS_TABSTOP | BS_AUTOCHECKBOX;
            // Spans from nLeft to the full window width; the handle is kept so WndDestroyed can
            // read the check state.
            m_hwndBtn = CreateWindowEx(0, 
                                       "button",
                                       m_strCheck,
                                       dwStyle, 
                                       nLeft, 
                                       nBottomClient + (int)nButtonHeight,
                                       (rc.right - rc.left) - nLeft,
                                       (int)nButtonHeight,                                            
                                       m_hwnd, 
                                       IntPtr.Zero, 
                                       IntPtr.Zero, 
                                       IntPtr.Zero);
            // Gives the check box the message text's font, or the dialog's own font when no text
            // control was found.
            SendMessage(m_hwndBtn,
                        WM_SETFONT,
                        hfnt,
                        new IntPtr(1)); // redraw
        }
        #region structures
        [StructLayout(LayoutKind.Sequential)]
        public class POINT
        {
            public int x;
            public int y;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        #endregion
        #endregion

        #region constants

        /// <summary>
        /// Standard Win32 window style, message and button-state values used with CreateWindowEx
        /// and SendMessage.
        /// </summary>
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CHILD = 0x40000000;
        private const int WS_TABSTOP = 0x00010000;
        private const int WM_SETFONT = 0x0030;
        private const int WM_GETFONT = 0x0031;
        private const int BS_AUTOCHECKBOX = 0x0003;
        private const int BM_GETCHECK = 0x00F0;
        private const int BST_CHECKED = 0x0001;

        #endregion
        /// <summary>
        /// The dialog caught by WndCreated; zero before one is seen and again after it is
        /// destroyed.
        /// </summary>
        protected IntPtr m_hwnd = IntPtr.Zero;
        /// <summary>
        /// The check box handle; reset by Show and set by WndActivated.
        /// </summary>
        protected IntPtr m_hwndBtn = IntPtr.Zero;
    }
}
