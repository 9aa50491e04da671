/*
 * Maps between sync object types and the sync tables that store them, so callers can learn which
 * tables to touch for a type and which type a changed table belongs to.
 */
using System.Collections.Generic;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXDatabase.Extensions
{
    public static class ObjectTypesExtensions
    {
        /// <summary>
        /// Returns a fresh list on every call, with one table for most types and two for Account.
        /// </summary>
        public static List<SyncTableNames> ToSyncTableNames(this ObjectType objectType)
        {
            var tableNames = new List<SyncTableNames>();

            // There is no default branch, so a type that is not listed here, such as Unknown,
            // yields an empty list rather than an error.
            switch (objectType)
            {
                case ObjectType.User:
                    tableNames.Add(SyncTableNames.NovaUser);
                    break;
                case ObjectType.Permission:
                    tableNames.Add(SyncTableNames.NovaUserPermission);
                    break;
                // An account change spans both the account table and its per-mandator table, so
                // both are returned for the caller to process.
                case ObjectType.Account:
                    tableNames.Add(SyncTableNames.Account);
                    tableNames.Add(SyncTableNames.AccountPerMandator);
                    break;
                case ObjectType.AccountTransaction:
                    tableNames.Add(SyncTableNames.AccountTransaction);
                    break;
                case ObjectType.Payment:
                    tableNames.Add(SyncTableNames.Payment);
                    break;
                case ObjectType.Customer:
                    tableNames.Add(SyncTableNames.Customer);
                    break;
            }

            return tableNames;
        }

        /// <summary>
        /// The reverse map is partial: tables for transactions, payments and customers return
        /// ObjectType.Unknown, and both account tables map back to Account.
        /// </summary>
        public static ObjectType ToObjectType(this SyncTableNames tableName)
        {
            switch (tableName)
            {
                case SyncTableNames.NovaUser:
                    return ObjectType.User;
                case SyncTableNames.NovaUserPermission:
                    return ObjectType.Permission;
                case SyncTableNames.Account:
                    return ObjectType.Account;
                case SyncTableNames.AccountPerMandator:
                    return ObjectType.Account;
                default:
                    return ObjectType.Unknown;
            }
        }
    }
}
