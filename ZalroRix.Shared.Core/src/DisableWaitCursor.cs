using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core.WaitCursor;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Turns a ShowWaitCursor off while a modal message or dialog is open, until disposed: the
    /// application's wait cursor, and on the given control its cursor.
    /// </summary>
    public class DisableWaitCursor : IDisposable
    {
        private readonly Control control;
        private readonly Cursor previousCursor;
        private bool isDisposed;

        public DisableWaitCursor(Control control)
        {
            ApplicationWaitCursor.SaveCurrentCursorAndSetNewCursor(null);
            if (control != null && !control.IsDisposed)
            {
                this.control = control;
                previousCursor = control.Cursor;
                control.Cursor = Cursors.Default;
            }
        }

        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            ApplicationWaitCursor.RestoreCursor();
            if (control != null && !control.IsDisposed)
                control.Cursor = previousCursor;
        }
    }
}
