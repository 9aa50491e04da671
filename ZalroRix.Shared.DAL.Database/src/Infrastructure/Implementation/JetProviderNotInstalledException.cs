/*
 * Exception type named for a missing Jet provider, together with an extension that checks whether
 * an AggregateException contains one.
 */
using System;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class JetProviderNotInstalledException : Exception
    {
        public JetProviderNotInstalledException(string msg, Exception inner) : base(msg, inner)
        { }
    }

    public static class JetProviderNotInstalledExceptionExtensions
    {
        public static bool ContainsJetProviderNotInstalledException(this AggregateException aex)
        {
            if (aex != null && aex.InnerExceptions != null && aex.InnerExceptions.Count > 0)
            {
                foreach (var exc in aex.InnerExceptions)
                {
                    // Only exact type matches among the direct inner exceptions count. Subclasses
                    // and exceptions wrapped in nested AggregateExceptions are not found.
                    if (exc.GetType() == typeof(JetProviderNotInstalledException))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
