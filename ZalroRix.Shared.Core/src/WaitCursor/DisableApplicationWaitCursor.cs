/*
 * Switches the application wait cursor off for a scope by pushing a null cursor. The first Dispose
 * restores the previous cursor; later Dispose calls do nothing.
 */
using System;

namespace ZalroRix.Shared.Core.WaitCursor
{
  public class DisableApplicationWaitCursor : IDisposable
  {
    private bool _isDisposed;
    private object _synObject = new object();

    public DisableApplicationWaitCursor()
    {
      ApplicationWaitCursor.SaveCurrentCursorAndSetNewCursor(null);
    }

    public void Dispose()
    {
      lock (_synObject)
      {
        if (!_isDisposed)
        {
          ApplicationWaitCursor.RestoreCursor();
          _isDisposed = true;
        }
      }
    }
  }
}
