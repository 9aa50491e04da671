/*
 * Holds shared constants for the NovaCloud database: the user table names, an email address
 * pattern and a default take count.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.Core.Log;
using System;

namespace ZalroRix.NovaCloud.NAXDatabase
{
    public class NAXDatabaseConstants
    {
        #region NovaCloud tables
        public const string TBN_NovaUser = "NovaUser";
        public const string TBN_NovaUserPermission = "NovaUserPermission";
        #endregion NovaCloud tables

        #region Object validation
        public static readonly string EmailAddressReg = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$";
        #endregion
        public static readonly int DEFAULT_TAKE = 100;
    }
}
