using System;
using System.Collections.Generic;

namespace msclr
{
	namespace interop
	{
		/// <summary>
		/// Marshals using stack-semantics within an expression.  Frees up allocated memory when the expression ends.
		/// </summary>
		internal class marshal_context : IDisposable
		{
			// fields:
			internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();

			public marshal_context()
			{
			}

			private void CleanUp()
			{
				IDisposable disposable;

				// Nodes run in insertion order, and a node that is not IDisposable is skipped
				// without any error. The list is never cleared, so a second Dispose call disposes
				// every node again.
				foreach (Object cleanup_node in _clean_up_list)
				{
					disposable = cleanup_node as IDisposable;

					if (disposable != null)
						disposable.Dispose();
				}
			}

			// methods:
			protected virtual void Dispose(bool disposing)
			{
				// Cleanup runs only on an explicit Dispose. There is no finalizer, so if Dispose
				// is never called the nodes stay undisposed.
				if (disposing)
				{
						// Clean up managed resources
						CleanUp();
				}
			} // end Dispose(disposing)

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			public class ScopeToken
			{
				public ScopeToken()
				{
				}
			}

		} // end class marshal_context
	} // end namespace interop
} // end namespace msclr
