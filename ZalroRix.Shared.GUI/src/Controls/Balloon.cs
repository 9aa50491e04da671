/*
 * Keeps at most one BalloonMessage alive at a time behind a single static instance shared by all
 * callers. Each ShowBalloonMessage overload first calls InitBalloon, which hides and disposes any
 * earlier balloon and builds a fresh one on the given parent. It then forwards the caption, text,
 * icon, anchor and optional point. DestroyBalloon hides, clears and drops the current balloon
 * without making a new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
  public sealed class Balloon
  {
    private static readonly Balloon BalInstance = new Balloon();
    public static Balloon Instance
    {
      get { return BalInstance; }
    }

    private BalloonMessage balloon;

    public void ShowBalloonMessage(Control parent, string message, Control anchor, Boolean setAnchorFocus = true)
    {
      InitBalloon(parent);
      // This overload always shows a warning icon, with Strings.String133 as its caption.
      balloon.ShowBalloonMessage(Strings.String133, message, ToolTipIcon.Warning, anchor, setAnchorFocus);
    }

    public void ShowBalloonMessage(Control parent, string caption, string message, Control anchor, Boolean setAnchorFocus = true)
    {
      InitBalloon(parent);
      balloon.ShowBalloonMessage(caption, message, ToolTipIcon.Warning, anchor, setAnchorFocus);
    }

    public void ShowBalloonMessage(Control parent, string caption, string message, ToolTipIcon icon, Control anchor, Boolean setAnchorFocus = true)
    {
      InitBalloon(parent);
      balloon.ShowBalloonMessage(caption, message, icon, anchor, setAnchorFocus);
    }

    public void ShowBalloonMessage(Control parent, string caption, string message, ToolTipIcon icon, Control anchor, Point point, Boolean setAnchorFocus = true)
    {
      InitBalloon(parent);
      balloon.ShowBalloonMessage(caption, message, icon, anchor, point, setAnchorFocus);
    }

    public void DestroyBalloon(Control parent)
    {
      if (balloon != null)
      {
        balloon.Hide(parent);
        // RemoveAll clears the tooltip text that SetToolTip registered on controls, before the
        // reference is dropped.
        balloon.RemoveAll();
        balloon = null;
      }
    }

    private void InitBalloon(Control parent)
    {
      if (balloon != null)
      {
        // Hide is only called on a parent that is alive and has a window handle, but the old
        // balloon is disposed either way.
        if (!parent.IsDisposed && parent.IsHandleCreated)
        {
          balloon.Hide(parent);
        }
        balloon.Dispose();
        balloon = null;
      }

      balloon = new BalloonMessage(parent);
    }
  }
}
