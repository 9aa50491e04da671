/*
 * Keeps one process-wide stack of event handlers and runs them when the app domain unloads or the
 * process exits. The static constructor creates the lock and the single instance, whose
 * constructor subscribes SingletonDomainUnload to both events. AddHandler pushes handlers under
 * the lock. The unload handler enumerates the stack under the same lock.
 */
#region Using Directives

using System;
using System.Collections;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;

#endregion

namespace b
{
    internal class ModuleUninitializer : Stack
    {
        private static object @lock;
        
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool locked = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();

                // Enter sets locked only once the lock is held, so the finally releases it only if
                // it was actually taken.
                Monitor.Enter(@lock, ref locked);

                // Prepares the handler ahead of time so it can run within the constrained regions
                // set up at unload.
                RuntimeHelpers.PrepareDelegate(handler);
                
                // "Pushes" an object onto the top of the "Stack".
                this.Push(handler);
            }
            finally
            {
                if (locked)
                    Monitor.Exit(@lock);
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new System.Object();
            // The lock exists before the instance does, and the static constructor finishes before
            // any use of _ModuleUninitializer.
            _ModuleUninitializer = new ModuleUninitializer();
        }

        //
        // http://msdn.microsoft.com/en-us/library/system.appdomain.domainunload.aspx
        // http://msdn.microsoft.com/de-de/library/system.appdomain.processexit.aspx
        //
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler unloadDelegate = new EventHandler(this.SingletonDomainUnload);

            AppDomain.CurrentDomain.DomainUnload += unloadDelegate;

            AppDomain.CurrentDomain.ProcessExit += unloadDelegate;
        }

        // http://msdn.microsoft.com/en-us/library/system.runtime.constrainedexecution.prepreparemethodattribute.aspx
        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool locked = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();

                Monitor.Enter(@lock, ref locked);

                // An enumerator for the "Stack"
				foreach(EventHandler element in this)
				{
					// Stack enumeration starts at the top, so handlers run newest first: if A is
					// pushed and then B, B runs before A. The stack is never cleared, so each
					// event that fires runs every handler. A throwing handler ends the loop, but
					// the finally still releases the lock.
					element(source, arguments);
				}
            }
            finally
            {
                if (locked)
                    Monitor.Exit(@lock);
            }
        }

        internal static ModuleUninitializer _ModuleUninitializer;
    }

    #region Remarks

    // http://msdn.microsoft.com/en-us/library/system.collections.stack.aspx
    // http://msdn.microsoft.com/en-us/library/stszdhc8.aspx
    // http://msdn.microsoft.com/en-us/library/system.runtime.compilerservices.runtimehelpers.prepareconstrainedregions(v=vs.110).aspx
    // http://msdn.microsoft.com/en-us/library/system.runtime.interopservices.marshal.getdelegateforfunctionpointer.aspx       

    #endregion
}
