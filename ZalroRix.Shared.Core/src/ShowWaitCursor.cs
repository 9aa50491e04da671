using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core.WaitCursor;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Shows the wait cursor while the main thread is busy, until disposed: the application's delayed
    /// wait cursor, and on the given control its cursor at once.
    /// </summary>
    public class ShowWaitCursor : IDisposable
    {
        private readonly Control control;
        private readonly Cursor previousCursor;
        private bool isDisposed;

        public ShowWaitCursor()
            : this(null)
        {
        }

        public ShowWaitCursor(Control control)
        {
            ApplicationWaitCursor.SaveCurrentCursorAndSetNewCursor(Cursors.WaitCursor);
            if (control != null && !control.IsDisposed)
            {
                this.control = control;
                previousCursor = control.Cursor;
                control.Cursor = Cursors.WaitCursor;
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
