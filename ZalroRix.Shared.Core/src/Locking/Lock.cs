/*
 * Represents the areas held through a LockManager. Disposing it, directly or through the
 * finalizer, hands the lock back to that manager's Unlock once.
 */
using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.Core.Locking
{
    public class Lock : IDisposable
    {
        protected bool isDisposed;

        public Lock(LockManager lockManager, List<LockArea> lockedAreas)
        {
            Assertions.CheckObject("lockManager", lockManager);
            // A lock must cover at least one area, so a null or empty list fails the assertion.
            Assertions.Assert(lockedAreas != null && lockedAreas.Count > 0, "lockedAreas defined");

            LockManager = lockManager;
            LockedAreas = lockedAreas;
        }

        public LockManager LockManager { get; private set; }

        public List<LockArea> LockedAreas {
            get;
            set;
        }

        ~Lock()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                // This is set before unlocking, so repeat Dispose calls do nothing even if Unlock
                // throws.
                isDisposed = true;
                LockManager.Unlock(this);
            }
        }
    }
}
