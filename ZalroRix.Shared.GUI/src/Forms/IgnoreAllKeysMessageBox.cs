/*
 * Shows a standard message box while a KeyboardInterceptor is active, and disposes the interceptor
 * as soon as MessageBox.Show returns. The interceptor's callback returns true for key-down and
 * key-up messages.
 */
using ZalroRix.Shared.Core;
using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    public class IgnoreAllKeysMessageBox
    {
        public static void Show(IWin32Window parent, string strText, String strTitle="", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information)
        {
            // block keypress messages and display actual message box
            using (new KeyboardInterceptor(true, (code, wParam, lParam) =>
            {
                if (code >= KeyboardInterceptor.HC_ACTION)
                {
                    if (wParam == KeyboardInterceptor.WM_KEYDOWN || wParam == KeyboardInterceptor.WM_KEYUP)
                    {
						// ignore key press causing the message box to vanish 
						return true;
                    }
                }
                // All other messages, and codes below HC_ACTION, return false.
                return false;
            }))
            {
                // With a parent the box is owned by that window; otherwise it is shown unowned.
                if (parent != null)
                {
                    MessageBox.Show(parent, strText, strTitle, buttons, icon);
                }
                else
                {
                    MessageBox.Show(strText, strTitle, buttons, icon);
                }
            }
        }
    }
}
