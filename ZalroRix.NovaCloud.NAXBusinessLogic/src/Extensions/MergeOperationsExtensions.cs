/*
 * Groups MergeOperations values by the database side they belong to. Each call builds a new list,
 * so a caller can change its copy without affecting other callers.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    using System.Collections.Generic;

    using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;

    public static class MergeOperationsExtensions
    {
        /// <summary>
        /// Four values count as local-database operations, including Unknown and Ignore.
        /// </summary>
        public static List<MergeOperations> GetLocalDBMergeOperations()
        {
            return new List<MergeOperations>
                       {
                           MergeOperations.Unknown, 
                           MergeOperations.Ignore, 
                           MergeOperations.KeepLocalDB, 
                           MergeOperations.TakeFromRemoteDB
                       };
        }

        /// <summary>
        /// TakeFromLocalDB is the only remote-database operation.
        /// </summary>
        public static List<MergeOperations> GetRemoteDBMergeOperations()
        {
            return new List<MergeOperations>
                       {
                           MergeOperations.TakeFromLocalDB
                       };
        }
    }
}
