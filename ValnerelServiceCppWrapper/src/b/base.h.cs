/*
 * Runs registered cleanup handlers when the application domain unloads or the process exits. A
 * single ModuleUninitializer, created in the static constructor, subscribes itself to both events
 * and keeps its handlers on a stack. AddHandler pushes a handler under a shared lock, and
 * SingletonDomainUnload invokes the handlers under the same lock. The namespace also declares a
 * serializable exception type.
 */
namespace b
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Security;
    using System.Threading;

    internal class ModuleUninitializer : Stack
    {
        // Fields
        internal static ModuleUninitializer _ModuleUninitializer;
        /// <summary>
        /// Guards both pushing and invoking, so a handler cannot be added while the stack is being
        /// run.
        /// </summary>
        private static object _lock;

        // Methods
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // lockTaken tells the finally block whether Monitor.Enter actually acquired the lock,
            // so Exit is called only when it did.
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer._lock, ref lockTaken);
                // Prepares the delegate ahead of time so it can run inside the constrained region
                // during unload.
                RuntimeHelpers.PrepareDelegate(handler);
                base.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(ModuleUninitializer._lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // The lock is created before the singleton, so it exists by the time anything can
            // reach AddHandler.
            ModuleUninitializer._lock = new object();
            ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // Both events point at the same method, so if both fire, the registered handlers run
            // once per event.
            AppDomain.CurrentDomain.DomainUnload += new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(this.SingletonDomainUnload);
        }

        [PrePrepareMethod, SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer._lock, ref lockTaken);
                // Stack enumeration starts at the top, so the last handler added runs first.
                // Handlers are not popped, and an exception from one handler stops the rest.
                IEnumerator enumerator = base.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(ModuleUninitializer._lock);
                }
            }
        }
    }
}

namespace b
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        /// <summary>
        /// Serialization constructor, used when the exception is deserialized.
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}
