/*
 * Keeps one process-wide delayed cursor whose cursor value is pushed and popped on a stack under a
 * lock. Setting a cursor hooks Application.Idle and this message filter; setting null unhooks both
 * and disables the cursor. While a non-client left mouse click is in progress, the cursor is
 * suspended, and its previous enabled state is restored on the next other message.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core.WaitCursor
{
  internal class ApplicationWaitCursor : IMessageFilter
  {
    private const int WM_NCLBUTTONDOWN = 0x00A1;

    private static StCursor               _cursor             = new StCursor(null, false);
    private static ApplicationWaitCursor  _singleton          = new ApplicationWaitCursor();
    private static object                 _synchronizationObject = new object();
    private static bool?                  _previousEnabled;
    private static Stack<Cursor>          _savedCursors       = new Stack<Cursor>();

    private ApplicationWaitCursor()
    {
    }

    internal static void SaveCurrentCursorAndSetNewCursor(Cursor newCursor)
    {
      lock (_synchronizationObject)
      {
        // The current cursor, possibly null, is saved so RestoreCursor can return to it; each push
        // must be paired with one pop.
        _savedCursors.Push(Cursor);
        Cursor = newCursor;
      }
    }

    internal static void RestoreCursor()
    {
      lock (_synchronizationObject)
      {
        Cursor c = null;

        // With an empty stack the cursor becomes null, which switches the wait cursor off.
        if (_savedCursors.Count > 0)
          c = _savedCursors.Pop();

        Cursor = c;
      }
    }

    private static Cursor Cursor
    {
      get { return _cursor.Cursor; }
      set
      {
        // Both hooks are removed first so that repeated sets never register the idle handler or
        // the filter twice.
        System.Windows.Forms.Application.Idle           -= OnApplicationIdle;
        System.Windows.Forms.Application.RemoveMessageFilter(_singleton);

        if (value != null)
        {
          System.Windows.Forms.Application.Idle         += OnApplicationIdle;
          System.Windows.Forms.Application.AddMessageFilter(_singleton);
        }

        _cursor.Cursor = value;
        _cursor.Enabled = (value != null);

        if (!_cursor.Enabled)
        {
          _previousEnabled = null;
        }
        else
          OnApplicationIdle(null, null);
      }
    }

    private static void OnApplicationIdle(object sender, System.EventArgs e)
    {
      // Each idle call resets the delayed cursor while it is enabled.
      if (_cursor.Enabled)
        _cursor.Reset();
    }

    bool IMessageFilter.PreFilterMessage(ref Message m)
    {
      if (m.Msg == WM_NCLBUTTONDOWN)
      {
        if (_cursor.Enabled)
          lock (_synchronizationObject)
          {
            if (!_previousEnabled.HasValue && _cursor.Enabled)
              _previousEnabled = _cursor.Enabled;

            _cursor.Enabled = false;
          }
      }
      else if (_previousEnabled.HasValue)
      {
        lock (_synchronizationObject)
          if (_previousEnabled.HasValue)
          {
            _cursor.Enabled = _previousEnabled.Value;
            _previousEnabled = null;
          }
      }

      // Returns false so that every message still reaches its normal handler.
      return false;
    }
  }
}
