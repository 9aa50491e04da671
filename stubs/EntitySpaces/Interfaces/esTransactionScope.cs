// Stand-in for EntitySpaces (EntitySpaces.Interfaces), written from its callers in this tree:
// the ambient, per-thread transaction of "using (var t = new esTransactionScope()) { ...Save()...; t.Complete(); }".
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace EntitySpaces.Interfaces
{
    /// <summary>
    /// Every command run on this thread while a scope is open goes through one connection and transaction per
    /// connection string. Nested scopes join the outermost one; a scope disposed without Complete makes the
    /// outermost one roll back; the outermost one commits when it and all nested scopes completed.
    /// </summary>
    public class esTransactionScope : IDisposable
    {
        [ThreadStatic]
        private static esTransactionScope current;

        private readonly esTransactionScope parent;
        private readonly esTransactionScope root;
        private readonly Dictionary<string, DbTransaction> transactions;
        private bool completed;
        private bool disposed;
        private bool failed;

        public esTransactionScope()
        {
            parent = current;
            root = parent == null ? this : parent.root;
            if (root == this)
                transactions = new Dictionary<string, DbTransaction>();
            current = this;
        }

        public void Complete()
        {
            completed = true;
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (!completed)
                root.failed = true;
            current = parent;
            if (root == this)
                Finish();
        }

        private void Finish()
        {
            Exception error = null;
            foreach (var transaction in transactions.Values)
            {
                var connection = transaction.Connection;
                try
                {
                    if (failed || error != null)
                        transaction.Rollback();
                    else
                        transaction.Commit();
                }
                catch (Exception ex)
                {
                    if (error == null)
                        error = ex;
                }
                finally
                {
                    transaction.Dispose();
                    if (connection != null)
                        connection.Dispose();
                }
            }
            transactions.Clear();
            if (error != null)
                throw error;
        }

        /// <summary>
        /// The open transaction for this connection string when a scope is active on this thread, otherwise null.
        /// Commands that write open it (with <paramref name="creator"/>) on first use; reads only join one that is
        /// open, so they see its uncommitted rows but hold no lock of their own until the scope ends.
        /// </summary>
        internal static DbTransaction Enlist(string connectionString, Func<DbConnection> creator, bool forWriting)
        {
            if (current == null)
                return null;
            var transactions = current.root.transactions;
            DbTransaction transaction;
            if (!transactions.TryGetValue(connectionString, out transaction) && forWriting)
            {
                var connection = creator();
                try
                {
                    connection.Open();
                    transaction = connection.BeginTransaction();
                }
                catch
                {
                    connection.Dispose();
                    throw;
                }
                transactions.Add(connectionString, transaction);
            }
            return transaction;
        }
    }
}
