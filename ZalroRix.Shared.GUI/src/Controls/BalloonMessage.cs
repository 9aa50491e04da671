/*
 * Shows a ToolTip as a warning-style balloon, either next to an anchor control or at a point
 * relative to it, for 5000 ms. The text is first wrapped by SplitToolTip. A mouse hook installed
 * in the constructor hides the balloon on the first button press, release or double-click and
 * disposes it. Moving the wheel or releasing an X button leaves it open.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace ZalroRix.Shared.GUI.Controls
{
  public class BalloonMessage : ToolTip
  {
    WindowsHook windowsHook;

    IContainer components;
    private Control parent;

    public BalloonMessage(Control parent)
    {
      InitializeComponent();

      this.parent = parent;

      components = new System.ComponentModel.Container();

      windowsHook = new WindowsHook(components);
      windowsHook.ThreadID = 0;
      windowsHook.MouseHook += new MouseHookEventHandler(windowsHook_MouseHook);
      windowsHook.HookCurrentThread();
    }

    public void ShowBalloonMessage(string caption, string message, ToolTipIcon icon, Control anchor, Point point, Boolean setAnchorFocus = true)
    {
      IsBalloon = true;
      ToolTipIcon = icon;

      SetToolTip(parent, message);
      ToolTipTitle = caption;
      // The wrapped text is shown, while SetToolTip above registered the unwrapped message.
      Show(SplitToolTip(message), anchor, point, 5000);
      if(setAnchorFocus) {
        anchor.Focus();
      }
    }

    public void ShowBalloonMessage(string caption, string message, ToolTipIcon icon, Control anchor, Boolean setAnchorFocus = true)
    {
      IsBalloon = true;
      ToolTipIcon = icon;

      SetToolTip(anchor, message);
      ToolTipTitle = caption;
      Show(SplitToolTip(message), anchor, 5000);
      if(setAnchorFocus) {
        anchor.Focus();
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The hook is disposed together with the tooltip, so disposing the balloon from
      // Balloon.InitBalloon also releases it.
      windowsHook.Dispose();
      base.Dispose(disposing);
    }

    private void windowsHook_MouseHook(object sender, MouseHookEventArgs e)
    {
      switch (e.Message)
      {
        case MouseMessages.LButtonDown:
        case MouseMessages.LButtonUp:
        case MouseMessages.LButtonDblClk:
        case MouseMessages.RButtonDown:
        case MouseMessages.RButtonUp:
        case MouseMessages.RButtonDblClk:
        case MouseMessages.MButtonDown:
        case MouseMessages.MButtonUp:
        case MouseMessages.MButtonDblClk:
        case MouseMessages.XButtonDown:
        case MouseMessages.XButtonDblClk:
        if (!parent.IsDisposed && parent.IsHandleCreated)
        {
          Hide(parent);
        }
        // The handler is detached before Dispose, so no further mouse messages reach this disposed
        // balloon.
        windowsHook.MouseHook -= windowsHook_MouseHook;
        Dispose();
        break;

        case MouseMessages.MouseWheel:
        case MouseMessages.XButtonUP:
        default:
          break;
      }
    }

    /// <summary>
    /// Wraps text by adding words one at a time, each followed by a space, and ending a row with
    /// "\n" once it exceeds 70 characters. A row can therefore run past 70 by the length of the
    /// word that crosses the limit. For example, twelve 5-letter words reach 72 characters and end
    /// the first row. A word that already contains "\n" closes the row without an added break. A
    /// null string throws at Split.
    /// </summary>
    private string SplitToolTip(string strOrig)
    {
      string space = " ";
      string newLine = "\n";

      string currentRow = String.Empty;
      string toolTip = String.Empty;

      string[] words = strOrig.Split(space.ToCharArray());

      foreach (string word in words)
      {
        currentRow += word + space;

        if (currentRow.Length > 70)
        {
          toolTip += currentRow + newLine;
          currentRow = String.Empty;
        }
        else
        {
          if (currentRow.Contains(newLine))
          {
            toolTip += currentRow;
            currentRow = String.Empty;
          }
        }
      }

      // A leftover tail shorter than 8 characters loses the last character before it. That
      // character is the row's "\n" or trailing space, so a short tail such as "end. " joins the
      // line above.
      if ((currentRow.Length < 8) && (toolTip.Length > 0))
      {
        toolTip = toolTip.Substring(0, toolTip.Length - 1);
      }

      return ReplaceMultipleSpaces(toolTip + currentRow);
    }

    /// <summary>
    /// Collapses runs of two or more spaces, for example those left by consecutive spaces in the
    /// input, into one.
    /// </summary>
    private string ReplaceMultipleSpaces(string message) 
    {
      RegexOptions options = RegexOptions.None;
      Regex regex = new Regex("[ ]{2,}", options);
      return regex.Replace(message, " ");
    }

    private void InitializeComponent()
    {

    }
  }
}
