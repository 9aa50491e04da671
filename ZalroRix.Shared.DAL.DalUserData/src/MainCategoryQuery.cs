using System;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Represents the Query class for the entity: MainCategory.
/// </summary>

[Serializable]
[DebuggerDisplay("Query = {Parse()}")]
public class MainCategoryQuery : esMainCategoryQuery
{
	public MainCategoryQuery() : base()
	{
	}

    public MainCategoryQuery(KindOfDB kindOfDB) : base()
    {
        // Query classes keep their connection in es2, while es carries the join alias.
        DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.Read);
    }

    public MainCategoryQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
    {
        DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
    }

    // this constructor is for setting join alias
    public MainCategoryQuery(System.String joinAlias) : base()
    {
        es.JoinAlias = joinAlias;
    }

    /// <summary>
    /// wrapper to use retry mechanism calls base.Load() normal
    /// </summary>
    /// <returns>true on suc</returns>
    public override bool Load()
    {
        // Every Load on this query, including those called from MainCategory, goes through the
        // retry helper.
        return DalDBManager.LoadWithRetry(this, base.Load);
    }

	protected override string GetQueryName()
	{
		return "MainCategoryQuery";
	}
	/// <summary>
	/// Turns the query into XML text so it can be passed as a string and rebuilt with the reverse
	/// cast below.
	/// </summary>
	public static explicit operator string(MainCategoryQuery query)
	{
		return SerializeHelper.ToXml(query);
	}
	public static explicit operator MainCategoryQuery(string query)
	{
		return (MainCategoryQuery)SerializeHelper.FromXml(query, typeof(MainCategoryQuery));
	}
}
}
