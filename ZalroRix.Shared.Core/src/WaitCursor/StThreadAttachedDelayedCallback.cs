/*
 * Delayed-callback base that ties the input of the thread running the callback to the thread that
 * created the object, using AttachThreadInput, for the span between Start and Finish.
 */
using System;
using ZalroRix.Shared.SDK;

namespace ZalroRix.Shared.Core.WaitCursor
{
	public class StThreadAttachedDelayedCallback : StDelayedCallback, IDelayedCallbackHandler
  {
	  private uint	_mainThreadId;
	  private uint	_callbackThreadId;

	  public StThreadAttachedDelayedCallback(TimeSpan delay, bool enabled)
	  {
		  _mainThreadId			= Kernel32.GetCurrentThreadId();
		  base.Init(this, delay, enabled);
	  }

    public StThreadAttachedDelayedCallback(TimeSpan delay)
      : this(delay, true)
    {
    }

	  public virtual void Start()
	  {
		  // The callback thread id is recorded here so that Finish detaches the same pair of
		  // threads.
		  _callbackThreadId = Kernel32.GetCurrentThreadId();
		  User32.AttachThreadInput(_callbackThreadId, _mainThreadId, true);
	  }

	  public virtual void Finish()
	  {
      User32.AttachThreadInput(_callbackThreadId, _mainThreadId, false);
	  }
  }
}
