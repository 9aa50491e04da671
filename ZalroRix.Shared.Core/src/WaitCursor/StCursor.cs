/*
 * A delayed callback that swaps Cursor.Current for a chosen cursor when started and puts the
 * previous one back when finished, with a default delay of 250 milliseconds.
 */
using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core.WaitCursor
{
	internal class StCursor : StThreadAttachedDelayedCallback, IDelayedCallbackHandler
	{
    public static readonly TimeSpan DEFAULT_DELAY = new TimeSpan(0, 0, 0, 0, 250);

		public StCursor(Cursor newCursor, TimeSpan delay, bool enabled)
			: base(delay, enabled)
		{
			m_newCursor = newCursor;
		}

		public StCursor(Cursor newCursor, TimeSpan delay)
      : this(newCursor, delay, true)
		{
    }

    public StCursor(Cursor newCursor)
      : this(newCursor, DEFAULT_DELAY)
    {
    }

    public StCursor(Cursor newCursor, bool enabled)
      : this(newCursor, DEFAULT_DELAY, enabled)
		{
		}

		public override void Start()
		{
			// The base call attaches this thread's input to the main thread's first, and Finish
			// restores the cursor before detaching, so both cursor changes happen while input is
			// attached.
			base.Start();
			m_oldCursor = Cursor.Current;
			Cursor.Current = m_newCursor;
		}

		public override void Finish()
		{
			Cursor.Current = m_oldCursor;
			base.Finish();
		}

		public Cursor Cursor
		{
			get { return m_newCursor; }
			set { m_newCursor = value; }
		}

		private Cursor m_oldCursor;
		private Cursor m_newCursor;
	}
}
