/*
 * Forces three full garbage collections, each followed by a wait for pending finalizers, so that
 * objects which still hold the database file open can release it.
 */
#region namespaces

using System;

#endregion

namespace ZalroRix.InkassoDatabase
{
    public class Utility
    {
        /// <summary>
        /// Just a try!
        /// </summary>
        public static void WaitForGarbageCollectorToReleaseDatabaseFile()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
