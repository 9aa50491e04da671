/*
 * Maps one row of a theme table onto an EntitySpaces entity whose values live in the base class's
 * column storage. Rows arrive through LoadByPrimaryKey, which builds either a filtered ThemeQuery
 * or a stored-procedure call, and through SetProperty and SetProperties, which send each named
 * value to a typed setter, a text setter or the raw column. Each typed property reads and writes
 * its column by name and raises change notification when the base setter reports a change. The
 * nested text view, shared through str(), parses strings and writes back through those same typed
 * properties. The cached query is bound to the entity by InitQuery, which must run before the
 * query loads so the row reaches this entity.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Base entity for the Theme table. Each property reads and writes a column by its name, so the
	/// strings passed to the base getters and setters must match the column names.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esTheme : esEntity
	{

		/// <summary>
		/// The text wrapper is not serialized. After deserialization it is null, and str() rebuilds
		/// it.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Does no work of its own; the cached query and the text wrapper both start null and are
		/// created on first use by Query and str().
		/// </summary>
		public esTheme ()
		{
		}
	
		/// <summary>
		/// Loads the row with this id, choosing dynamic SQL or the stored procedure from the
		/// connection's access type. Returns false when no row matches.
		/// </summary>
		public virtual bool LoadByPrimaryKey(int themeId)
		{
			// The access type is read from the connection on every call, so changing it between
			// calls switches the next load's path. Every value other than DynamicSQL takes the
			// stored-procedure branch, not just a stored-procedure setting.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(themeId); 
			else
				return this.LoadByPrimaryKeyStoredProcedure(themeId);
		}

		/// <summary>
		/// Like the overload above, but the caller picks the access type instead of the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, int themeId)
		{
			// The connection's own access type is not consulted here. As in the other overload,
			// only DynamicSQL picks the dynamic path, and every other value goes to the stored
			// procedure.
			if (sqlAccessType == esSqlAccessType.DynamicSQL) 
			
				return this.LoadByPrimaryKeyDynamic(themeId); 
			else
				return this.LoadByPrimaryKeyStoredProcedure(themeId);
		}
		
		/// <summary>
		/// Builds a fresh query filtered on ThemeId and routes it through Load, which makes it this
		/// entity's cached Query.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(int themeId)
		{
		    // A new query is built for each call, so filters or ordering left on the cached Query
		    // from earlier use do not leak into this lookup.
		    ThemeQuery query = new ThemeQuery();
		    // The comparison is passed to Where as a filter condition for the generated SQL, not
		    // tested in C# now; for themeId 5 the query asks for rows whose ThemeId equals 5.
		    query.Where(query.ThemeId == themeId);
		    // Going through Load rather than calling query.Load directly matters: Load attaches
		    // the delegate that delivers the row into this entity, gives the query a connection,
		    // and leaves this query cached as Query afterwards.
		    return this.Load(query);
		}
		
		/// <summary>
		/// The parameter name must match the stored procedure's parameter, or the call fails.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(int themeId)
		{
			// A fresh parameter set is built per call, so no value from an earlier call is sent
			// again.
			esParameters parms = new esParameters();
			// For themeId 7 the procedure receives one parameter named ThemeId with the value 7,
			// and no other parameters are added.
			parms.Add("ThemeId", themeId);
			// This calls the base Load with a query type and a procedure name, not the ThemeQuery
			// overload, so the cached Query is neither replaced nor created on this path. The
			// procedure name is read from the entity's settings at call time.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Properties


		/// <summary>
		/// Nullable, so a theme not yet saved or loaded reads null. EmitDefaultValue=false leaves
		/// null values out of serialized data.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ThemeId
		{
			get
			{
				return base.GetSystemInt32("ThemeId");
			}
			
			set
			{
				// The base setter returns true only when the stored value changed. Setting the
				// same value again raises no notification.
				if(base.SetSystemInt32("ThemeId", value)) OnPropertyChanged("ThemeId");
			}
		}
		

		/// <summary>
		/// Boolean? gives three states, true, false and null, and null is kept apart from false
		/// both in the column and in serialized data, where a null flag is left out.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Boolean? Protected
		{
			get
			{
				return base.GetSystemBoolean("Protected");
			}
			
			set
			{
				if(base.SetSystemBoolean("Protected", value)) OnPropertyChanged("Protected");
			}
		}
		

		/// <summary>
		/// A three-state flag like Protected. Setting it true changes only this entity's column;
		/// nothing in this class clears the flag on other themes.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Boolean? DefaultTheme
		{
			get
			{
				return base.GetSystemBoolean("DefaultTheme");
			}
			
			set
			{
				if(base.SetSystemBoolean("DefaultTheme", value)) OnPropertyChanged("DefaultTheme");
			}
		}
		

		/// <summary>
		/// String is already nullable, so the type carries no ? marker. Null here means no value,
		/// while an empty string is a value and is still written out when serializing.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Name
		{
			get
			{
				return base.GetSystemString("Name");
			}
			
			set
			{
				if(base.SetSystemString("Name", value)) OnPropertyChanged("Name");
			}
		}
		

		/// <summary>
		/// A plain Int32? with no range check, so a zero or negative height is stored exactly as
		/// given; the setter only compares the old and new values.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonHeight
		{
			get
			{
				return base.GetSystemInt32("ButtonHeight");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonHeight", value)) OnPropertyChanged("ButtonHeight");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? OverflowPanelHeight
		{
			get
			{
				return base.GetSystemInt32("OverflowPanelHeight");
			}
			
			set
			{
				if(base.SetSystemInt32("OverflowPanelHeight", value)) OnPropertyChanged("OverflowPanelHeight");
			}
		}
		

		/// <summary>
		/// This and the integer columns that follow are kept as bare numbers; no conversion, range
		/// check or meaning is applied to them in this class.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? DialogBackground
		{
			get
			{
				return base.GetSystemInt32("DialogBackground");
			}
			
			set
			{
				if(base.SetSystemInt32("DialogBackground", value)) OnPropertyChanged("DialogBackground");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? PanelColor
		{
			get
			{
				return base.GetSystemInt32("PanelColor");
			}
			
			set
			{
				if(base.SetSystemInt32("PanelColor", value)) OnPropertyChanged("PanelColor");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? BorderColor
		{
			get
			{
				return base.GetSystemInt32("BorderColor");
			}
			
			set
			{
				if(base.SetSystemInt32("BorderColor", value)) OnPropertyChanged("BorderColor");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonDialogBack
		{
			get
			{
				return base.GetSystemInt32("ButtonDialogBack");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonDialogBack", value)) OnPropertyChanged("ButtonDialogBack");
			}
		}
		

		/// <summary>
		/// Begin and End columns are separate values with no rule linking them. Setting one never
		/// changes the other, so a caller updating a pair sets both and gets one notification for
		/// each column that changed.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonMouseOverBegin
		{
			get
			{
				return base.GetSystemInt32("ButtonMouseOverBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonMouseOverBegin", value)) OnPropertyChanged("ButtonMouseOverBegin");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonMouseOverEnd
		{
			get
			{
				return base.GetSystemInt32("ButtonMouseOverEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonMouseOverEnd", value)) OnPropertyChanged("ButtonMouseOverEnd");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonMouseOverMiddleBegin
		{
			get
			{
				return base.GetSystemInt32("ButtonMouseOverMiddleBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonMouseOverMiddleBegin", value)) OnPropertyChanged("ButtonMouseOverMiddleBegin");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonMouseOverMiddleEnd
		{
			get
			{
				return base.GetSystemInt32("ButtonMouseOverMiddleEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonMouseOverMiddleEnd", value)) OnPropertyChanged("ButtonMouseOverMiddleEnd");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonNormalBegin
		{
			get
			{
				return base.GetSystemInt32("ButtonNormalBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonNormalBegin", value)) OnPropertyChanged("ButtonNormalBegin");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonNormalEnd
		{
			get
			{
				return base.GetSystemInt32("ButtonNormalEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonNormalEnd", value)) OnPropertyChanged("ButtonNormalEnd");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonNormalMiddleBegin
		{
			get
			{
				return base.GetSystemInt32("ButtonNormalMiddleBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonNormalMiddleBegin", value)) OnPropertyChanged("ButtonNormalMiddleBegin");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonNormalMiddleEnd
		{
			get
			{
				return base.GetSystemInt32("ButtonNormalMiddleEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonNormalMiddleEnd", value)) OnPropertyChanged("ButtonNormalMiddleEnd");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonSelectedBegin
		{
			get
			{
				return base.GetSystemInt32("ButtonSelectedBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonSelectedBegin", value)) OnPropertyChanged("ButtonSelectedBegin");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonSelectedEnd
		{
			get
			{
				return base.GetSystemInt32("ButtonSelectedEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonSelectedEnd", value)) OnPropertyChanged("ButtonSelectedEnd");
			}
		}
		

		/// <summary>
		/// The Selected group repeats the layout of the Normal and MouseOver groups: four separate
		/// Begin and End columns, none checked against another.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonSelectedMiddleBegin
		{
			get
			{
				return base.GetSystemInt32("ButtonSelectedMiddleBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonSelectedMiddleBegin", value)) OnPropertyChanged("ButtonSelectedMiddleBegin");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonSelectedMiddleEnd
		{
			get
			{
				return base.GetSystemInt32("ButtonSelectedMiddleEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonSelectedMiddleEnd", value)) OnPropertyChanged("ButtonSelectedMiddleEnd");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? CaptionBegin
		{
			get
			{
				return base.GetSystemInt32("CaptionBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("CaptionBegin", value)) OnPropertyChanged("CaptionBegin");
			}
		}
		

		/// <summary>
		/// CaptionDescBegin and CaptionDescEnd form a second pair beside CaptionBegin and
		/// CaptionEnd, and each of the four is set and notified on its own.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? CaptionDescBegin
		{
			get
			{
				return base.GetSystemInt32("CaptionDescBegin");
			}
			
			set
			{
				if(base.SetSystemInt32("CaptionDescBegin", value)) OnPropertyChanged("CaptionDescBegin");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? CaptionDescEnd
		{
			get
			{
				return base.GetSystemInt32("CaptionDescEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("CaptionDescEnd", value)) OnPropertyChanged("CaptionDescEnd");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? CaptionEnd
		{
			get
			{
				return base.GetSystemInt32("CaptionEnd");
			}
			
			set
			{
				if(base.SetSystemInt32("CaptionEnd", value)) OnPropertyChanged("CaptionEnd");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? CaptionTextColor
		{
			get
			{
				return base.GetSystemInt32("CaptionTextColor");
			}
			
			set
			{
				if(base.SetSystemInt32("CaptionTextColor", value)) OnPropertyChanged("CaptionTextColor");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? MenuBackColor
		{
			get
			{
				return base.GetSystemInt32("MenuBackColor");
			}
			
			set
			{
				if(base.SetSystemInt32("MenuBackColor", value)) OnPropertyChanged("MenuBackColor");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? SelectedTextColor
		{
			get
			{
				return base.GetSystemInt32("SelectedTextColor");
			}
			
			set
			{
				if(base.SetSystemInt32("SelectedTextColor", value)) OnPropertyChanged("SelectedTextColor");
			}
		}
		

		/// <summary>
		/// SeparatorDark and SeparatorLight are independent columns; nothing here orders or
		/// compares their values.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? SeparatorDark
		{
			get
			{
				return base.GetSystemInt32("SeparatorDark");
			}
			
			set
			{
				if(base.SetSystemInt32("SeparatorDark", value)) OnPropertyChanged("SeparatorDark");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? SeparatorLight
		{
			get
			{
				return base.GetSystemInt32("SeparatorLight");
			}
			
			set
			{
				if(base.SetSystemInt32("SeparatorLight", value)) OnPropertyChanged("SeparatorLight");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? TextColor
		{
			get
			{
				return base.GetSystemInt32("TextColor");
			}
			
			set
			{
				if(base.SetSystemInt32("TextColor", value)) OnPropertyChanged("TextColor");
			}
		}
		

		/// <summary>
		/// An integer column like the others; this class gives its number no further meaning and
		/// passes it through unchanged.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? AlternateData
		{
			get
			{
				return base.GetSystemInt32("AlternateData");
			}
			
			set
			{
				if(base.SetSystemInt32("AlternateData", value)) OnPropertyChanged("AlternateData");
			}
		}
		

		/// <summary>
		/// An integer angle, so fractional values cannot be stored; the text setter rejects text
		/// such as "45.5" with a FormatException.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? PaintAngle
		{
			get
			{
				return base.GetSystemInt32("PaintAngle");
			}
			
			set
			{
				if(base.SetSystemInt32("PaintAngle", value)) OnPropertyChanged("PaintAngle");
			}
		}		
		  
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Double? PaintRatio
		{
			get 
			{
				return base.GetSystemDouble("PaintRatio");
			}
			
			set
			{
				if(base.SetSystemDouble("PaintRatio", value)) OnPropertyChanged("PaintRatio");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonDialogOuterBorder
		{
			get
			{
				return base.GetSystemInt32("ButtonDialogOuterBorder");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonDialogOuterBorder", value)) OnPropertyChanged("ButtonDialogOuterBorder");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? ButtonDialogInnerBorder
		{
			get
			{
				return base.GetSystemInt32("ButtonDialogInnerBorder");
			}
			
			set
			{
				if(base.SetSystemInt32("ButtonDialogInnerBorder", value)) OnPropertyChanged("ButtonDialogInnerBorder");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? GrouperTitleBack
		{
			get
			{
				return base.GetSystemInt32("GrouperTitleBack");
			}
			
			set
			{
				if(base.SetSystemInt32("GrouperTitleBack", value)) OnPropertyChanged("GrouperTitleBack");
			}
		}
		

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? GrouperBorder
		{
			get
			{
				return base.GetSystemInt32("GrouperBorder");
			}
			
			set
			{
				if(base.SetSystemInt32("GrouperBorder", value)) OnPropertyChanged("GrouperBorder");
			}
		}
		
		#endregion

        /// <summary>
        /// Applies each entry in the dictionary's key order. An unknown key throws part way
        /// through, and the entries applied before it stay applied.
        /// </summary>
        public override void SetProperties(IDictionary values)
        {
            // An empty dictionary sets nothing. The foreach casts each key to string, so a
            // non-string key throws InvalidCastException before its entry is applied, and a null
            // dictionary throws on reading Keys.
            foreach (string propertyName in values.Keys)
            {
                // A null entry value is passed on as is; for a mapped property SetProperty sends
                // it down the text path, which clears the nullable column.
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        /// <summary>
        /// Sets one value by name. A known property name goes through the typed or the text
        /// setters, depending on the value's type. A column that has no property goes straight to
        /// the column. Any other name throws.
        /// </summary>
        public override void SetProperty(string name, object value)
        {
            // The metadata check runs first, so a name that is both a property and a column always
            // takes the property path, never SetColumn. A name the metadata accepts but that no
            // case below lists matches neither switch, and the call returns with nothing changed.
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // A null value takes the text path, so a null routed here converts as text would,
                // not as a typed null.
                if (value == null || value is System.String)
                {
                    // Each text setter below converts its string to the column type. An unparsable
                    // string throws from Convert, and the entity keeps its old value.
                    switch (name)
                    {
                        #region Property Set
                        // For "42" this parses to 42 and assigns through the typed ThemeId setter,
                        // which raises the change notification if the value differs; a null value
                        // clears the key.
                        case "ThemeId": this.str().ThemeId = (string)value; break;
                        // Boolean text such as " True " parses, because surrounding white space is
                        // trimmed, while "1" or "yes" throws a FormatException.
                        case "Protected": this.str().Protected = (string)value; break;
                        case "DefaultTheme": this.str().DefaultTheme = (string)value; break;
                        // Name needs no conversion; the string, including an empty one, is stored
                        // as given.
                        case "Name": this.str().Name = (string)value; break;
                        // Integer text must be whole digits with an optional sign: "120" gives
                        // 120, while "120.0" throws a FormatException and "3000000000" throws an
                        // OverflowException.
                        case "ButtonHeight": this.str().ButtonHeight = (string)value; break;
                        case "OverflowPanelHeight": this.str().OverflowPanelHeight = (string)value; break;
                        case "DialogBackground": this.str().DialogBackground = (string)value; break;
                        case "PanelColor": this.str().PanelColor = (string)value; break;
                        case "BorderColor": this.str().BorderColor = (string)value; break;
                        case "ButtonDialogBack": this.str().ButtonDialogBack = (string)value; break;
                        case "ButtonMouseOverBegin": this.str().ButtonMouseOverBegin = (string)value; break;
                        case "ButtonMouseOverEnd": this.str().ButtonMouseOverEnd = (string)value; break;
                        case "ButtonMouseOverMiddleBegin": this.str().ButtonMouseOverMiddleBegin = (string)value; break;
                        case "ButtonMouseOverMiddleEnd": this.str().ButtonMouseOverMiddleEnd = (string)value; break;
                        case "ButtonNormalBegin": this.str().ButtonNormalBegin = (string)value; break;
                        case "ButtonNormalEnd": this.str().ButtonNormalEnd = (string)value; break;
                        case "ButtonNormalMiddleBegin": this.str().ButtonNormalMiddleBegin = (string)value; break;
                        case "ButtonNormalMiddleEnd": this.str().ButtonNormalMiddleEnd = (string)value; break;
                        case "ButtonSelectedBegin": this.str().ButtonSelectedBegin = (string)value; break;
                        case "ButtonSelectedEnd": this.str().ButtonSelectedEnd = (string)value; break;
                        case "ButtonSelectedMiddleBegin": this.str().ButtonSelectedMiddleBegin = (string)value; break;
                        case "ButtonSelectedMiddleEnd": this.str().ButtonSelectedMiddleEnd = (string)value; break;
                        case "CaptionBegin": this.str().CaptionBegin = (string)value; break;
                        case "CaptionDescBegin": this.str().CaptionDescBegin = (string)value; break;
                        case "CaptionDescEnd": this.str().CaptionDescEnd = (string)value; break;
                        case "CaptionEnd": this.str().CaptionEnd = (string)value; break;
                        case "CaptionTextColor": this.str().CaptionTextColor = (string)value; break;
                        case "MenuBackColor": this.str().MenuBackColor = (string)value; break;
                        case "SelectedTextColor": this.str().SelectedTextColor = (string)value; break;
                        case "SeparatorDark": this.str().SeparatorDark = (string)value; break;
                        case "SeparatorLight": this.str().SeparatorLight = (string)value; break;
                        case "TextColor": this.str().TextColor = (string)value; break;
                        case "AlternateData": this.str().AlternateData = (string)value; break;
                        case "PaintAngle": this.str().PaintAngle = (string)value; break;
                        // Parsing uses the current culture, so the decimal separator accepted in
                        // the text depends on the machine's settings.
                        case "PaintRatio": this.str().PaintRatio = (string)value; break;
                        case "ButtonDialogOuterBorder": this.str().ButtonDialogOuterBorder = (string)value; break;
                        case "ButtonDialogInnerBorder": this.str().ButtonDialogInnerBorder = (string)value; break;
                        case "GrouperTitleBack": this.str().GrouperTitleBack = (string)value; break;
                        // After the switch nothing else runs on this path, so the only
                        // notification here comes from the typed setter, raised once and only when
                        // the value really changed.
                        case "GrouperBorder": this.str().GrouperBorder = (string)value; break;
                        #endregion
                    }
                }
                else
                {
                    // Typed path. A value of the wrong type, such as a long for an Int32 column,
                    // is skipped without error, yet the change notification below still fires.
                    switch (name)
                    {
                        #region Property Set
                        // Cases here run only for non-null, non-string values. No case on this
                        // path handles Name, so a non-string value for Name matches nothing and is
                        // dropped without a notification.
                        case "ThemeId":
                            // The type test matches only a boxed int. For the int 3, ThemeId
                            // becomes 3, but a short 3 fails the test even though it would fit.
                            if (value is System.Int32)
                                this.ThemeId = (System.Int32?)value;
                            // Raised even when the typed setter already raised it, so listeners
                            // can see two notifications for one change.
                            OnPropertyChanged("ThemeId");
                            break;

                        // Strings never reach this branch, so text such as "true" is handled by
                        // the text path above; here only a boxed bool is taken.
                        case "Protected":
                            if (value is System.Boolean)
                                this.Protected = (System.Boolean?)value;
                            OnPropertyChanged("Protected");
                            break;

                        case "DefaultTheme":
                            if (value is System.Boolean)
                                this.DefaultTheme = (System.Boolean?)value;
                            OnPropertyChanged("DefaultTheme");
                            break;

                        // Trace for value 24 when ButtonHeight is already 24: the typed setter
                        // sees no change and stays silent, yet the call below still raises one
                        // notification.
                        case "ButtonHeight":
                            if (value is System.Int32)
                                this.ButtonHeight = (System.Int32?)value;
                            OnPropertyChanged("ButtonHeight");
                            break;

                        case "OverflowPanelHeight":
                            if (value is System.Int32)
                                this.OverflowPanelHeight = (System.Int32?)value;
                            OnPropertyChanged("OverflowPanelHeight");
                            break;

                        case "DialogBackground":
                            if (value is System.Int32)
                                this.DialogBackground = (System.Int32?)value;
                            OnPropertyChanged("DialogBackground");
                            break;

                        case "PanelColor":
                            if (value is System.Int32)
                                this.PanelColor = (System.Int32?)value;
                            OnPropertyChanged("PanelColor");
                            break;

                        case "BorderColor":
                            if (value is System.Int32)
                                this.BorderColor = (System.Int32?)value;
                            OnPropertyChanged("BorderColor");
                            break;

                        case "ButtonDialogBack":
                            if (value is System.Int32)
                                this.ButtonDialogBack = (System.Int32?)value;
                            OnPropertyChanged("ButtonDialogBack");
                            break;

                        case "ButtonMouseOverBegin":
                            if (value is System.Int32)
                                this.ButtonMouseOverBegin = (System.Int32?)value;
                            OnPropertyChanged("ButtonMouseOverBegin");
                            break;

                        case "ButtonMouseOverEnd":
                            if (value is System.Int32)
                                this.ButtonMouseOverEnd = (System.Int32?)value;
                            OnPropertyChanged("ButtonMouseOverEnd");
                            break;

                        case "ButtonMouseOverMiddleBegin":
                            if (value is System.Int32)
                                this.ButtonMouseOverMiddleBegin = (System.Int32?)value;
                            OnPropertyChanged("ButtonMouseOverMiddleBegin");
                            break;

                        case "ButtonMouseOverMiddleEnd":
                            if (value is System.Int32)
                                this.ButtonMouseOverMiddleEnd = (System.Int32?)value;
                            OnPropertyChanged("ButtonMouseOverMiddleEnd");
                            break;

                        case "ButtonNormalBegin":
                            if (value is System.Int32)
                                this.ButtonNormalBegin = (System.Int32?)value;
                            OnPropertyChanged("ButtonNormalBegin");
                            break;

                        case "ButtonNormalEnd":
                            if (value is System.Int32)
                                this.ButtonNormalEnd = (System.Int32?)value;
                            OnPropertyChanged("ButtonNormalEnd");
                            break;

                        case "ButtonNormalMiddleBegin":
                            if (value is System.Int32)
                                this.ButtonNormalMiddleBegin = (System.Int32?)value;
                            OnPropertyChanged("ButtonNormalMiddleBegin");
                            break;

                        case "ButtonNormalMiddleEnd":
                            if (value is System.Int32)
                                this.ButtonNormalMiddleEnd = (System.Int32?)value;
                            OnPropertyChanged("ButtonNormalMiddleEnd");
                            break;

                        case "ButtonSelectedBegin":
                            if (value is System.Int32)
                                this.ButtonSelectedBegin = (System.Int32?)value;
                            OnPropertyChanged("ButtonSelectedBegin");
                            break;

                        case "ButtonSelectedEnd":
                            if (value is System.Int32)
                                this.ButtonSelectedEnd = (System.Int32?)value;
                            OnPropertyChanged("ButtonSelectedEnd");
                            break;

                        case "ButtonSelectedMiddleBegin":
                            if (value is System.Int32)
                                this.ButtonSelectedMiddleBegin = (System.Int32?)value;
                            OnPropertyChanged("ButtonSelectedMiddleBegin");
                            break;

                        case "ButtonSelectedMiddleEnd":
                            if (value is System.Int32)
                                this.ButtonSelectedMiddleEnd = (System.Int32?)value;
                            OnPropertyChanged("ButtonSelectedMiddleEnd");
                            break;

                        case "CaptionBegin":
                            if (value is System.Int32)
                                this.CaptionBegin = (System.Int32?)value;
                            OnPropertyChanged("CaptionBegin");
                            break;

                        case "CaptionDescBegin":
                            if (value is System.Int32)
                                this.CaptionDescBegin = (System.Int32?)value;
                            OnPropertyChanged("CaptionDescBegin");
                            break;

                        case "CaptionDescEnd":
                            if (value is System.Int32)
                                this.CaptionDescEnd = (System.Int32?)value;
                            OnPropertyChanged("CaptionDescEnd");
                            break;

                        case "CaptionEnd":
                            if (value is System.Int32)
                                this.CaptionEnd = (System.Int32?)value;
                            OnPropertyChanged("CaptionEnd");
                            break;

                        case "CaptionTextColor":
                            if (value is System.Int32)
                                this.CaptionTextColor = (System.Int32?)value;
                            OnPropertyChanged("CaptionTextColor");
                            break;

                        case "MenuBackColor":
                            if (value is System.Int32)
                                this.MenuBackColor = (System.Int32?)value;
                            OnPropertyChanged("MenuBackColor");
                            break;

                        case "SelectedTextColor":
                            if (value is System.Int32)
                                this.SelectedTextColor = (System.Int32?)value;
                            OnPropertyChanged("SelectedTextColor");
                            break;

                        case "SeparatorDark":
                            if (value is System.Int32)
                                this.SeparatorDark = (System.Int32?)value;
                            OnPropertyChanged("SeparatorDark");
                            break;

                        case "SeparatorLight":
                            if (value is System.Int32)
                                this.SeparatorLight = (System.Int32?)value;
                            OnPropertyChanged("SeparatorLight");
                            break;

                        case "TextColor":
                            if (value is System.Int32)
                                this.TextColor = (System.Int32?)value;
                            OnPropertyChanged("TextColor");
                            break;

                        case "AlternateData":
                            if (value is System.Int32)
                                this.AlternateData = (System.Int32?)value;
                            OnPropertyChanged("AlternateData");
                            break;

                        case "PaintAngle":
                            if (value is System.Int32)
                                this.PaintAngle = (System.Int32?)value;
                            OnPropertyChanged("PaintAngle");
                            break;

                        case "PaintRatio":
                            // Only an exact Double is taken. A float or decimal value leaves
                            // PaintRatio unchanged.
                            if (value is System.Double)
                                this.PaintRatio = (System.Double?)value;
                            OnPropertyChanged("PaintRatio");
                            break;

                        case "ButtonDialogOuterBorder":
                            if (value is System.Int32)
                                this.ButtonDialogOuterBorder = (System.Int32?)value;
                            OnPropertyChanged("ButtonDialogOuterBorder");
                            break;

                        case "ButtonDialogInnerBorder":
                            if (value is System.Int32)
                                this.ButtonDialogInnerBorder = (System.Int32?)value;
                            OnPropertyChanged("ButtonDialogInnerBorder");
                            break;

                        case "GrouperTitleBack":
                            if (value is System.Int32)
                                this.GrouperTitleBack = (System.Int32?)value;
                            OnPropertyChanged("GrouperTitleBack");
                            break;

                        case "GrouperBorder":
                            if (value is System.Int32)
                                this.GrouperBorder = (System.Int32?)value;
                            OnPropertyChanged("GrouperBorder");
                            break;
                        #endregion
                    }
                }
            }
            else if (this.ContainsColumn(name))
                this.SetColumn(name, value);
            else
                throw new Exception("SetProperty Error: '" + name + "' not found");
        }

		/// <summary>
		/// Text view of this entity. It is created on first use and cached, so all callers share
		/// one instance bound to this entity.
		/// </summary>
		public esStrings str()
		{
			// The wrapper keeps only a reference to this entity, not copies of its values. Each
			// read through it shows the current values, and each write goes straight to the
			// entity.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}			
			return esstrings;
		}
	
		#region String Properties

		/// <summary>
		/// Exposes every column as text. Getters return "" for a null value, except Name, which
		/// returns null. Setters parse the text and write through the typed properties, so change
		/// notification still applies.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// This is the wrapper's only state; every property below reads or writes through it.
			/// </summary>
			private esTheme entity;
			/// <summary>
			/// In this class only str() calls this and passes the owning entity. The type is
			/// public, so other code can also build a wrapper over any esTheme.
			/// </summary>
			public esStrings(esTheme entity)
			{
				// There is no null check. A wrapper built over null throws NullReferenceException
				// at its first property access.
				this.entity = entity;
			}
			

			/// <summary>
			/// Writing here changes only the ThemeId value held by the entity; it does not load the
			/// row with that id.
			/// </summary>
			public System.String ThemeId
			{
				get
				{
					System.Int32? data = entity.ThemeId;
					// For ThemeId 5 this returns "5". A null value reads "", and writing that ""
					// back through the setter does not restore null, so unset integer values do
					// not round-trip through this text view.
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Null text clears the value. "" throws a FormatException.
					entity.ThemeId = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String Protected
			{
				get
				{
					System.Boolean? data = entity.Protected;
					// Boolean values print as "True" or "False", which Convert.ToBoolean parses
					// back, so a non-null flag round-trips; a null flag reads "".
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Null text clears the value. Any other text must parse as a boolean, for
					// example "True" or "false", or Convert throws.
					entity.Protected = value == null ? null : (System.Boolean?)Convert.ToBoolean(value);
				}
			}
			

			public System.String DefaultTheme
			{
				get
				{
					System.Boolean? data = entity.DefaultTheme;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Same rules as Protected: null text clears the flag, and any other text must
					// parse as a boolean or the entity keeps its old value.
					entity.DefaultTheme = value == null ? null : (System.Boolean?)Convert.ToBoolean(value);
				}
			}
			

			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					// Unlike the other getters, a missing name reads back as null, not as an empty
					// string.
					return data == null ? null : data.ToString();
				}
				
				set
				{
					// The cast changes nothing. Null stays null, and "" is stored as an empty name
					// rather than cleared.
					entity.Name = value == null ? null : (System.String)value;
				}
			}
			

			public System.String ButtonHeight
			{
				get
				{
					System.Int32? data = entity.ButtonHeight;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// For "-5" the height becomes -5; no range check runs between parsing and the
					// typed setter.
					entity.ButtonHeight = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String OverflowPanelHeight
			{
				get
				{
					System.Int32? data = entity.OverflowPanelHeight;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.OverflowPanelHeight = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String DialogBackground
			{
				get
				{
					System.Int32? data = entity.DialogBackground;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.DialogBackground = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String PanelColor
			{
				get
				{
					System.Int32? data = entity.PanelColor;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.PanelColor = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String BorderColor
			{
				get
				{
					System.Int32? data = entity.BorderColor;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.BorderColor = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonDialogBack
			{
				get
				{
					System.Int32? data = entity.ButtonDialogBack;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonDialogBack = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonMouseOverBegin
			{
				get
				{
					System.Int32? data = entity.ButtonMouseOverBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonMouseOverBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonMouseOverEnd
			{
				get
				{
					System.Int32? data = entity.ButtonMouseOverEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonMouseOverEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonMouseOverMiddleBegin
			{
				get
				{
					System.Int32? data = entity.ButtonMouseOverMiddleBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonMouseOverMiddleBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonMouseOverMiddleEnd
			{
				get
				{
					System.Int32? data = entity.ButtonMouseOverMiddleEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonMouseOverMiddleEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonNormalBegin
			{
				get
				{
					System.Int32? data = entity.ButtonNormalBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonNormalBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonNormalEnd
			{
				get
				{
					System.Int32? data = entity.ButtonNormalEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonNormalEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonNormalMiddleBegin
			{
				get
				{
					System.Int32? data = entity.ButtonNormalMiddleBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonNormalMiddleBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonNormalMiddleEnd
			{
				get
				{
					System.Int32? data = entity.ButtonNormalMiddleEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonNormalMiddleEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonSelectedBegin
			{
				get
				{
					System.Int32? data = entity.ButtonSelectedBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonSelectedBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonSelectedEnd
			{
				get
				{
					System.Int32? data = entity.ButtonSelectedEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonSelectedEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonSelectedMiddleBegin
			{
				get
				{
					System.Int32? data = entity.ButtonSelectedMiddleBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonSelectedMiddleBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonSelectedMiddleEnd
			{
				get
				{
					System.Int32? data = entity.ButtonSelectedMiddleEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonSelectedMiddleEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String CaptionBegin
			{
				get
				{
					System.Int32? data = entity.CaptionBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.CaptionBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String CaptionDescBegin
			{
				get
				{
					System.Int32? data = entity.CaptionDescBegin;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.CaptionDescBegin = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String CaptionDescEnd
			{
				get
				{
					System.Int32? data = entity.CaptionDescEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.CaptionDescEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String CaptionEnd
			{
				get
				{
					System.Int32? data = entity.CaptionEnd;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.CaptionEnd = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String CaptionTextColor
			{
				get
				{
					System.Int32? data = entity.CaptionTextColor;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.CaptionTextColor = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String MenuBackColor
			{
				get
				{
					System.Int32? data = entity.MenuBackColor;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Text like "255" stores 255, and a leading sign as in "+255" or surrounding
					// spaces are also accepted by the integer parse.
					entity.MenuBackColor = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String SelectedTextColor
			{
				get
				{
					System.Int32? data = entity.SelectedTextColor;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.SelectedTextColor = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String SeparatorDark
			{
				get
				{
					System.Int32? data = entity.SeparatorDark;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.SeparatorDark = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String SeparatorLight
			{
				get
				{
					System.Int32? data = entity.SeparatorLight;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.SeparatorLight = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String TextColor
			{
				get
				{
					System.Int32? data = entity.TextColor;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.TextColor = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String AlternateData
			{
				get
				{
					System.Int32? data = entity.AlternateData;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.AlternateData = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String PaintAngle
			{
				get
				{
					System.Int32? data = entity.PaintAngle;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Text such as "90" sets 90, while "90.5" throws before the entity changes, so
					// a failed parse leaves the old angle in place.
					entity.PaintAngle = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String PaintRatio
			{
				get
				{
					System.Double? data = entity.PaintRatio;
					// The text depends on the current culture: 0.5 reads "0.5" where the decimal
					// separator is a point and "0,5" where it is a comma. The setter parses with
					// the same culture, so text read and written on one machine agrees.
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Null clears the ratio. Text that is not a number throws a FormatException
					// and leaves PaintRatio unchanged.
					entity.PaintRatio = value == null ? null : (System.Double?)Convert.ToDouble(value);
				}
			}
			

			public System.String ButtonDialogOuterBorder
			{
				get
				{
					System.Int32? data = entity.ButtonDialogOuterBorder;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.ButtonDialogOuterBorder = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String ButtonDialogInnerBorder
			{
				get
				{
					System.Int32? data = entity.ButtonDialogInnerBorder;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Like its sibling int setters, this one turns null text into a null value
					// rather than 0.
					entity.ButtonDialogInnerBorder = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String GrouperTitleBack
			{
				get
				{
					System.Int32? data = entity.GrouperTitleBack;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.GrouperTitleBack = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			public System.String GrouperBorder
			{
				get
				{
					System.Int32? data = entity.GrouperBorder;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// As in all the integer setters here, the parse runs before the assignment, so
					// a FormatException or OverflowException leaves GrouperBorder unchanged.
					entity.GrouperBorder = value == null ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			
		
			#endregion
		}

		#region Query Logic		
					
		/// <summary>
		/// Column metadata used by SetProperty to decide whether a name is a mapped property.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				// Fetched through ThemeMetadata.Meta() on every read of Meta; nothing is cached in
				// this entity.
				return ThemeMetadata.Meta();
			}
		}	
		
		/// <summary>
		/// Reading Query never runs a load. It only returns the query object, building it if
		/// needed; callers add conditions to it and then call its Load or pass it to Load.
		/// </summary>
		public ThemeQuery Query
		{
			get
			{
				// Created lazily once and cached until Load replaces it. Every instance is wired
				// to this entity.
				if (this.query == null)
				{
					// The query is stored first and bound on the next line, so InitQuery always
					// runs before the getter returns it.
					this.query = new ThemeQuery();
					// Binding here means a query obtained from Query can be loaded directly and
					// still fill this entity.
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// The given query replaces any cached one and is bound to this entity, so later reads of
		/// Query return it, not a fresh query.
		/// </summary>
		public bool Load(ThemeQuery query)
		{
			// A query loaded earlier is dropped from the cache but keeps its delegate pointing at
			// this entity, so loading that old object later still fills this entity.
			this.query = query;
			// InitQuery runs even when the query already came from Query, as in Load(Query). The
			// delegate is simply assigned again, and an existing connection is kept.
			this.InitQuery(this.query);			
			// Returns true only if the query found a row. The result is delivered through
			// OnQueryLoaded, set in InitQuery.
			return this.Query.Load();
		}

		/// <summary>
		/// Protected so derived entities can bind queries of their own the same way. It is the one
		/// place in this class that ties a query's results and connection to this entity.
		/// </summary>
		protected void InitQuery(ThemeQuery query)
		{
			// Rows the query loads are handed back to this entity through this delegate. A query
			// without it would load into nothing.
			query.OnLoadDelegate = this.OnQueryLoaded;

			// An existing connection on the query is kept. Otherwise the query borrows the
			// entity's connection so both use the same database.
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		
		/// <summary>
		/// IgnoreDataMember keeps the cached query out of data-contract output, so after such
		/// deserialization the field is null and Query builds a fresh query.
		/// </summary>
		[IgnoreDataMember]
		private ThemeQuery query;
		#endregion
	}

}
