/*
 * Names the PlzOrt columns for dynamic queries: each property returns a new esQueryItem bound to
 * this query, carrying the column name and type, for expressions such as query.PlzOrtID == id
 * inside Where.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esPlzOrtQuery : esDynamicQuery
	{ 
		
		#region Virtual Properties
		
		protected override IMetadata Meta
		{ 
			get	{ return PlzOrtMetadata.Meta(); }
		} 

		public esQueryItem PlzOrtID
		{
			// A new item is created on every access, so separate uses in one expression do not
			// share an instance.
			get { return new esQueryItem(this, "PlzOrtID", esSystemType.Int32); }
		}

		public esQueryItem Plz
		{
			get { return new esQueryItem(this, "Plz", esSystemType.String); }
		}

		public esQueryItem Ort
		{
			get { return new esQueryItem(this, "Ort", esSystemType.String); }
		}

		public esQueryItem Kanton
		{
			get { return new esQueryItem(this, "Kanton", esSystemType.String); }
		}
	
		#endregion

	}
}
