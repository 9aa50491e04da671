/*
 * Builds dynamic queries on the user table, in the same shape as the other query classes. Load is
 * delegated to DalDBManager's retry helper. Constructors choose a database kind and open mode, or
 * a join alias. A query can be turned into XML text and rebuilt from it.
 */
using System;
using System.Diagnostics;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Xml.Serialization;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DebuggerDisplay("Query = {Parse()}")]
	public class UserQuery : esUserQuery
	{
        #region Constructors
        public UserQuery()
        {
        }

        /// <summary>
        /// The connection is set on es2.Connection, the same member the other query classes use.
        /// </summary>
        public UserQuery(KindOfDB kindOfDB)
		{
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}

        public UserQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Only sets the alias used to refer to this query inside a join. The connection is left
        /// unset.
        /// </summary>
        public UserQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }
        #endregion Constructors


        #region Load
        /// <summary>
        /// Passes base.Load as a delegate to LoadWithRetry instead of calling it directly.
        /// </summary>
        public override bool Load()
        {
            DalDBManager.LoadMethod loadMethod = base.Load;
            return DalDBManager.LoadWithRetry(this, loadMethod);
        }
        #endregion Load


        #region IQuerable Members
        override protected string GetQueryName()
		{
			return "UserQuery";
		}
        #endregion IQuerable Members

        #region Serialize Helpers

        /// <summary>
        /// The XML produced here is what the string-to-UserQuery cast below expects as input.
        /// </summary>
        public static explicit operator string(UserQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

        public static explicit operator UserQuery(string query)
        {
            return (UserQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(UserQuery));
        }
        #endregion Serialize Helpers
    }
}
