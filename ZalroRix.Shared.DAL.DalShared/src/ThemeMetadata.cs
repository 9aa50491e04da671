/*
 * Describes the Theme record to the EntitySpaces framework: its 39 columns with ordinals, .NET
 * types and flags, plus per-provider type maps, table names and stored procedure names. A single
 * shared instance is built during static initialization. The two static fields at the end call the
 * registration methods in textual order, and the first of them creates the delegate dictionary and
 * the instance. Each registration adds a named builder delegate ("esDefault", then "SQLITE") and
 * calls it once, so both provider maps exist before any caller asks. Callers get the instance
 * through Meta() and fetch a provider map through GetProviderMetadata, which dispatches to the
 * registered delegate and receives the map cached in the inherited m_providerMetadataMaps.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Column storage (m_columns), the data id and the provider map cache are inherited from
	/// esMetadata; the public members DataID, Columns and GetProviderMetadata expose that inherited
	/// state.
	/// </summary>
	[Serializable]
	public class ThemeMetadata : esMetadata, IMetadata
	{
		#region Meta Construction

		/// <summary>
		/// Shared instance, set by whichever registration method runs first under the type lock,
		/// which is RegisterDelegateesDefault. Meta() reads this field, so the static field
		/// initializers that set it have run before Meta() returns.
		/// </summary>
		private static ThemeMetadata meta;

		/// <summary>
		/// Maps a provider map name to the instance method that builds that provider's metadata.
		/// After static initialization it holds the keys "esDefault" and "SQLITE", both bound to
		/// the shared instance.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Protected, so outside this class hierarchy only the registration methods create an
		/// instance. Each column gets its ordinal (0 to 38, the same order as the Add calls), its
		/// CLR type, its esSystemType and its flags. A flag not set here keeps the esColumnMetadata
		/// default.
		/// </summary>
		protected ThemeMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			// The only primary-key column, flagged as auto-increment. Precision 10 is the digit
			// count of the largest Int32, 2147483647, and every Int32 column below uses the same
			// value.
			c = new esColumnMetadata("ThemeId", 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ThemeId";
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			// Protected and DefaultTheme are the only Boolean columns, and both are flagged
			// nullable, so a row may carry no value for them instead of false.
			c = new esColumnMetadata("Protected", 1, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "Protected";
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("DefaultTheme", 2, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = "DefaultTheme";
			c.IsNullable = true;
			m_columns.Add(c);

			// The single string column, capped at 50 characters and mapped to nvarchar by both
			// providers. Unlike the two Booleans, it is not flagged nullable here.
			c = new esColumnMetadata("Name", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Name";
			c.CharacterMaxLength = 50;
			m_columns.Add(c);

			// From here to the end, every column except PaintRatio is an Int32 with precision 10.
			// Among them, only ButtonDialogInnerBorder is flagged nullable.
			c = new esColumnMetadata("ButtonHeight", 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonHeight";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("OverflowPanelHeight", 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "OverflowPanelHeight";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("DialogBackground", 6, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "DialogBackground";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("PanelColor", 7, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "PanelColor";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("BorderColor", 8, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BorderColor";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonDialogBack", 9, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonDialogBack";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonMouseOverBegin", 10, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonMouseOverBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonMouseOverEnd", 11, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonMouseOverEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonMouseOverMiddleBegin", 12, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonMouseOverMiddleBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonMouseOverMiddleEnd", 13, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonMouseOverMiddleEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonNormalBegin", 14, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonNormalBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonNormalEnd", 15, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonNormalEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonNormalMiddleBegin", 16, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonNormalMiddleBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonNormalMiddleEnd", 17, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonNormalMiddleEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonSelectedBegin", 18, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonSelectedBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonSelectedEnd", 19, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonSelectedEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonSelectedMiddleBegin", 20, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonSelectedMiddleBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonSelectedMiddleEnd", 21, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonSelectedMiddleEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("CaptionBegin", 22, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CaptionBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("CaptionDescBegin", 23, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CaptionDescBegin";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("CaptionDescEnd", 24, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CaptionDescEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("CaptionEnd", 25, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CaptionEnd";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("CaptionTextColor", 26, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "CaptionTextColor";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("MenuBackColor", 27, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "MenuBackColor";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("SelectedTextColor", 28, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "SelectedTextColor";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("SeparatorDark", 29, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "SeparatorDark";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("SeparatorLight", 30, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "SeparatorLight";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("TextColor", 31, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "TextColor";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("AlternateData", 32, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "AlternateData";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("PaintAngle", 33, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "PaintAngle";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			// The only Double column. Precision 15 matches the 15 significant decimal digits a
			// double always round-trips, and both provider maps give it the database type float.
			c = new esColumnMetadata("PaintRatio", 34, typeof(System.Double), esSystemType.Double);
			c.PropertyName = "PaintRatio";
			c.NumericPrecision = 15;
			m_columns.Add(c);

			c = new esColumnMetadata("ButtonDialogOuterBorder", 35, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonDialogOuterBorder";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			// The only nullable Int32 column; its neighbour ButtonDialogOuterBorder is not flagged
			// nullable.
			c = new esColumnMetadata("ButtonDialogInnerBorder", 36, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "ButtonDialogInnerBorder";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata("GrouperTitleBack", 37, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "GrouperTitleBack";
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata("GrouperBorder", 38, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "GrouperBorder";
			c.NumericPrecision = 10;
			m_columns.Add(c);
		}
		
		/// <summary>
		/// Creates nothing; it returns the instance built during static initialization. Every
		/// caller therefore shares one object and one column collection.
		/// </summary>
		public static ThemeMetadata Meta()
		{
			return meta;
		}

		/// <summary>
		/// Returns the inherited m_dataID unchanged; nothing in this class assigns it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// A constant true; the class registers two provider maps, "esDefault" and "SQLITE".
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the collection object the constructor filled. Every caller gets that same
		/// object, so a change made through it is seen by all users of the shared metadata.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#endregion

		#region ColumnNames
		/// <summary>
		/// Constants spelled exactly like the first argument of each esColumnMetadata in the
		/// constructor. Renaming a column means changing it there, here, in PropertyNames and in
		/// both provider type maps together.
		/// </summary>
		public class ColumnNames
		{ 
			public const string ThemeId = "ThemeId";
			public const string Protected = "Protected";
			public const string DefaultTheme = "DefaultTheme";
			public const string Name = "Name";
			public const string ButtonHeight = "ButtonHeight";
			public const string OverflowPanelHeight = "OverflowPanelHeight";
			public const string DialogBackground = "DialogBackground";
			public const string PanelColor = "PanelColor";
			public const string BorderColor = "BorderColor";
			public const string ButtonDialogBack = "ButtonDialogBack";
			public const string ButtonMouseOverBegin = "ButtonMouseOverBegin";
			public const string ButtonMouseOverEnd = "ButtonMouseOverEnd";
			public const string ButtonMouseOverMiddleBegin = "ButtonMouseOverMiddleBegin";
			public const string ButtonMouseOverMiddleEnd = "ButtonMouseOverMiddleEnd";
			public const string ButtonNormalBegin = "ButtonNormalBegin";
			public const string ButtonNormalEnd = "ButtonNormalEnd";
			public const string ButtonNormalMiddleBegin = "ButtonNormalMiddleBegin";
			public const string ButtonNormalMiddleEnd = "ButtonNormalMiddleEnd";
			public const string ButtonSelectedBegin = "ButtonSelectedBegin";
			public const string ButtonSelectedEnd = "ButtonSelectedEnd";
			public const string ButtonSelectedMiddleBegin = "ButtonSelectedMiddleBegin";
			public const string ButtonSelectedMiddleEnd = "ButtonSelectedMiddleEnd";
			public const string CaptionBegin = "CaptionBegin";
			public const string CaptionDescBegin = "CaptionDescBegin";
			public const string CaptionDescEnd = "CaptionDescEnd";
			public const string CaptionEnd = "CaptionEnd";
			public const string CaptionTextColor = "CaptionTextColor";
			public const string MenuBackColor = "MenuBackColor";
			public const string SelectedTextColor = "SelectedTextColor";
			public const string SeparatorDark = "SeparatorDark";
			public const string SeparatorLight = "SeparatorLight";
			public const string TextColor = "TextColor";
			public const string AlternateData = "AlternateData";
			public const string PaintAngle = "PaintAngle";
			public const string PaintRatio = "PaintRatio";
			public const string ButtonDialogOuterBorder = "ButtonDialogOuterBorder";
			public const string ButtonDialogInnerBorder = "ButtonDialogInnerBorder";
			public const string GrouperTitleBack = "GrouperTitleBack";
			public const string GrouperBorder = "GrouperBorder";
		}
		#endregion
	
		#region PropertyNames
		/// <summary>
		/// Each value equals the matching ColumnNames constant, because the constructor sets
		/// PropertyName to the column name for every column.
		/// </summary>
		public class PropertyNames
		{ 
			public const string ThemeId = "ThemeId";
			public const string Protected = "Protected";
			public const string DefaultTheme = "DefaultTheme";
			public const string Name = "Name";
			public const string ButtonHeight = "ButtonHeight";
			public const string OverflowPanelHeight = "OverflowPanelHeight";
			public const string DialogBackground = "DialogBackground";
			public const string PanelColor = "PanelColor";
			public const string BorderColor = "BorderColor";
			public const string ButtonDialogBack = "ButtonDialogBack";
			public const string ButtonMouseOverBegin = "ButtonMouseOverBegin";
			public const string ButtonMouseOverEnd = "ButtonMouseOverEnd";
			public const string ButtonMouseOverMiddleBegin = "ButtonMouseOverMiddleBegin";
			public const string ButtonMouseOverMiddleEnd = "ButtonMouseOverMiddleEnd";
			public const string ButtonNormalBegin = "ButtonNormalBegin";
			public const string ButtonNormalEnd = "ButtonNormalEnd";
			public const string ButtonNormalMiddleBegin = "ButtonNormalMiddleBegin";
			public const string ButtonNormalMiddleEnd = "ButtonNormalMiddleEnd";
			public const string ButtonSelectedBegin = "ButtonSelectedBegin";
			public const string ButtonSelectedEnd = "ButtonSelectedEnd";
			public const string ButtonSelectedMiddleBegin = "ButtonSelectedMiddleBegin";
			public const string ButtonSelectedMiddleEnd = "ButtonSelectedMiddleEnd";
			public const string CaptionBegin = "CaptionBegin";
			public const string CaptionDescBegin = "CaptionDescBegin";
			public const string CaptionDescEnd = "CaptionDescEnd";
			public const string CaptionEnd = "CaptionEnd";
			public const string CaptionTextColor = "CaptionTextColor";
			public const string MenuBackColor = "MenuBackColor";
			public const string SelectedTextColor = "SelectedTextColor";
			public const string SeparatorDark = "SeparatorDark";
			public const string SeparatorLight = "SeparatorLight";
			public const string TextColor = "TextColor";
			public const string AlternateData = "AlternateData";
			public const string PaintAngle = "PaintAngle";
			public const string PaintRatio = "PaintRatio";
			public const string ButtonDialogOuterBorder = "ButtonDialogOuterBorder";
			public const string ButtonDialogInnerBorder = "ButtonDialogInnerBorder";
			public const string GrouperTitleBack = "GrouperTitleBack";
			public const string GrouperBorder = "GrouperBorder";
		}
		#endregion

		/// <summary>
		/// Looks up the builder delegate by map name and invokes it with that same name. For
		/// example, GetProviderMetadata("SQLITE") calls SQLITE("SQLITE"), which finds the map
		/// already built during registration and returns that cached object.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The Dictionary indexer throws KeyNotFoundException for a name that was never
			// registered, so callers must pass "esDefault" or "SQLITE".
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault

		/// <summary>
		/// Called once, from the _esDefault static initializer. It creates the shared dictionary
		/// and instance when they are absent, registers the esDefault builder, and calls the
		/// builder so the default map is cached in advance. The returned 0 only gives that static
		/// field a value to hold.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// The checks and creation of the two shared statics and the Add all run under one
			// lock. This keeps the two registration methods from interleaving and producing two
			// dictionaries or two instances.
			lock (typeof(ThemeMetadata))
			{
				if(ThemeMetadata.mapDelegates == null)
				{
					ThemeMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (ThemeMetadata.meta == null)
				{
					ThemeMetadata.meta = new ThemeMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws ArgumentException on a repeated key, so this registration
				// must run only once. Its single call from a static field initializer ensures
				// that.
				mapDelegates.Add("esDefault", mapMethod);
				// Called only to fill the provider map cache; the metadata it returns is discarded
				// here.
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the default provider map on the first call and stores it in the inherited
		/// m_providerMetadataMaps. Every later call skips the block and returns the same cached
		/// object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The presence test uses mapName, while the store and the final lookup use the literal
			// "esDefault". Both callers pass "esDefault", so the test and the key agree.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				

				// One entry per column, pairing a database type name with the CLR type name. The
				// CLR side matches the type each column received in the constructor; PaintRatio is
				// the only System.Double.
				meta.AddTypeMap("ThemeId", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("Protected", new esTypeMap("bit", "System.Boolean"));				
				meta.AddTypeMap("DefaultTheme", new esTypeMap("bit", "System.Boolean"));				
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));				
				meta.AddTypeMap("ButtonHeight", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("OverflowPanelHeight", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("DialogBackground", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("PanelColor", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("BorderColor", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonDialogBack", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverMiddleBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverMiddleEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalMiddleBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalMiddleEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedMiddleBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedMiddleEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("CaptionBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("CaptionDescBegin", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("CaptionDescEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("CaptionEnd", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("CaptionTextColor", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("MenuBackColor", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("SelectedTextColor", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("SeparatorDark", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("SeparatorLight", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("TextColor", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("AlternateData", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("PaintAngle", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("PaintRatio", new esTypeMap("float", "System.Double"));				
				meta.AddTypeMap("ButtonDialogOuterBorder", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("ButtonDialogInnerBorder", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("GrouperTitleBack", new esTypeMap("int", "System.Int32"));				
				meta.AddTypeMap("GrouperBorder", new esTypeMap("int", "System.Int32"));			
				// Source and Destination both name the Theme table, so reads and writes go to the
				// same table.
				meta.Source = "Theme";
				meta.Destination = "Theme";
				
				// Stored procedure names for insert, update, delete, load-all and
				// load-by-primary-key. The SQLITE map sets the same five names.
				meta.spInsert = "proc_ThemeInsert";				
				meta.spUpdate = "proc_ThemeUpdate";		
				meta.spDelete = "proc_ThemeDelete";
				meta.spLoadAll = "proc_ThemeLoadAll";
				meta.spLoadByPrimaryKey = "proc_ThemeLoadByPrimaryKey";				
				
				// Cached on the shared instance, so later calls through GetProviderMetadata return
				// this same object.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region MAP SQLITE

		/// <summary>
		/// Follows the RegisterDelegateesDefault pattern and runs second. By then meta and
		/// mapDelegates already exist, so it only adds the SQLITE builder for the shared instance
		/// and calls it.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(ThemeMetadata))
			{
				if(ThemeMetadata.mapDelegates == null)
				{
					ThemeMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (ThemeMetadata.meta == null)
				{
					ThemeMetadata.meta = new ThemeMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// Same cache-on-first-call shape as esDefault, keyed by "SQLITE". It differs only in
		/// database type names: integer instead of int and boolean instead of bit; nvarchar and
		/// float are unchanged.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				

				meta.AddTypeMap("ThemeId", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("Protected", new esTypeMap("boolean", "System.Boolean"));				
				meta.AddTypeMap("DefaultTheme", new esTypeMap("boolean", "System.Boolean"));				
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));				
				meta.AddTypeMap("ButtonHeight", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("OverflowPanelHeight", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("DialogBackground", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("PanelColor", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("BorderColor", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonDialogBack", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverMiddleBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonMouseOverMiddleEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalMiddleBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonNormalMiddleEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedMiddleBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonSelectedMiddleEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("CaptionBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("CaptionDescBegin", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("CaptionDescEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("CaptionEnd", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("CaptionTextColor", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("MenuBackColor", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("SelectedTextColor", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("SeparatorDark", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("SeparatorLight", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("TextColor", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("AlternateData", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("PaintAngle", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("PaintRatio", new esTypeMap("float", "System.Double"));				
				meta.AddTypeMap("ButtonDialogOuterBorder", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("ButtonDialogInnerBorder", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("GrouperTitleBack", new esTypeMap("integer", "System.Int32"));				
				meta.AddTypeMap("GrouperBorder", new esTypeMap("integer", "System.Int32"));			
				meta.Source = "Theme";
				meta.Destination = "Theme";
				
				meta.spInsert = "proc_ThemeInsert";				
				meta.spUpdate = "proc_ThemeUpdate";		
				meta.spDelete = "proc_ThemeDelete";
				meta.spLoadAll = "proc_ThemeLoadAll";
				meta.spLoadByPrimaryKey = "proc_ThemeLoadByPrimaryKey";				
				
				// Stored beside the "esDefault" entry in the same inherited dictionary, so both
				// provider maps live on the one shared instance.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		/// <summary>
		/// Static field initializers run in textual order, so esDefault registers before SQLITE.
		/// The fields meta and mapDelegates have no initializers of their own; an initializer added
		/// to them below these two lines would overwrite what the registrations have just set.
		/// </summary>
		static private int _esDefault = ThemeMetadata.RegisterDelegateesDefault();
		/// <summary>
		/// Runs after _esDefault, so it reuses the instance and dictionary that registration
		/// created and adds a second key.
		/// </summary>
		static private int _SQLITE = ThemeMetadata.RegisterDelegateSQLITE();
	}
}
