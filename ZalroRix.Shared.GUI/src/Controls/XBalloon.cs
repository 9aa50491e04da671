/*
 * Shows balloon tooltips next to controls and keeps one ToolTip per control in a static dictionary
 * so repeated calls reuse it. The shorter overloads fill in a default caption, a warning icon and
 * flag values, then forward to the six-argument overload. That overload configures the balloon,
 * wraps long text and shows it for 5000 ms. Each cached ToolTip is removed and disposed when its
 * control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public static class XBalloon
    {
        private const int CONST_TOOLTIP_TIMEOUT = 5000;
        private const int CONST_LINE_LENGTH = 70;
        private static readonly Dictionary<Control, ToolTip> s_toolTips = new Dictionary<Control, ToolTip>();

        public static void XShowBalloonMessage(string strMessage, Control ctlAnchor)
		{
			XShowBalloonMessage(Strings.String133, strMessage, ctlAnchor);
		}
		
		public static void XShowBalloonMessage(string strCaption, string strMessage, Control ctlAnchor)
		{
			XShowBalloonMessage(strCaption, strMessage, ToolTipIcon.Warning, ctlAnchor, true);
		}
		public static void XShowBalloonMessage(string strCaption, string strMessage, ToolTipIcon icon, Control ctlAnchor, bool setFocus)
		{
			XShowBalloonMessage(strCaption, strMessage, icon, ctlAnchor, true, setFocus);
		}

		public static void XShowBalloonMessage(string strCaption, string strMessage, ToolTipIcon icon, DataGridViewCell ctlAnchor, bool setFocus)
		{
		}
		
		public static void XShowBalloonMessage(string strCaption, string strMessage, ToolTipIcon icon, Control ctlAnchor, bool enableTimeout, bool setFocus)
		{
			ToolTip objToolTip;
			if (!s_toolTips.TryGetValue(ctlAnchor, out objToolTip))
			{
				objToolTip = new ToolTip();
				s_toolTips[ctlAnchor] = objToolTip;
				// The handler removes the entry before disposing it, so the dictionary never keeps
				// a disposed ToolTip for a dead control.
				ctlAnchor.Disposed += (s, e) => { s_toolTips.Remove((Control)s); objToolTip.Dispose(); };
			}
			objToolTip.IsBalloon = true;
			objToolTip.ToolTipIcon = icon;

			// SetToolTip stores the unwrapped text as the hover tip, while Show below displays the
			// wrapped copy.
			objToolTip.SetToolTip(ctlAnchor, strMessage);
			objToolTip.ToolTipTitle = strCaption;

			//make multi-line message be split at ~ 70 Chars per Line to enforce line breaks
			//that will ensure balloon tooltip is fully shown (issue with first message only having 1 line)

			objToolTip.Show(SplitToolTip(strMessage), ctlAnchor, CONST_TOOLTIP_TIMEOUT);

			if (setFocus)
			{
				ctlAnchor.Focus();
			}
		}

		/// <summary>
		/// Wraps only at spaces. Each word is appended with a trailing space, and a newline follows
		/// once the line passes 70 characters, so a line can exceed 70 by up to one word.
		/// </summary>
		private static string SplitToolTip(string strOrig)
		{
			string sep = " ";
			string crlf = "\n";
			
			string tmpLine = string.Empty;
			string newTip = string.Empty;
			
			foreach (string s in strOrig.Split(sep.ToCharArray()))
			{
				tmpLine += s + sep;
				
				if (tmpLine.Length > CONST_LINE_LENGTH)
				{
					newTip += tmpLine + crlf;
					tmpLine = string.Empty;
				}
			}
			
			// A final remainder under 8 characters joins the previous line by dropping its
			// trailing newline. For example, a 75-character line followed by "ok " becomes one
			// line ending in "ok ".
			if (tmpLine.Length < 8 && newTip.Length > 0) newTip = newTip.Substring(0, newTip.Length - 1);
			
			return newTip + tmpLine;
		}
	}
}
