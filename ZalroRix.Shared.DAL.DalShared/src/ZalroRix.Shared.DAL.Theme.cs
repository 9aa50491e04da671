/*
 * Wraps a Theme entity in an XML-serializable object so that its column values and change-tracking
 * state can be written out and rebuilt on the other side. Every column getter reads through Entity
 * but returns null when IncludeColumn rejects the column, and every setter writes straight to the
 * entity. The esRowState, ModifiedColumns and _x_ExtraColumns properties carry the entity's row
 * state, changed-column names and extra columns, and their setters restore that state on the
 * wrapped entity. The entity and theEntity fields always point to the same object, so the tracking
 * code and the column properties act on one entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[XmlType("ThemeProxyStub")]
	public class ThemeProxyStub
	{
		#region Constructors

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to rebuild the stub; this one
		/// starts from a fresh Theme.
		/// </summary>
		public ThemeProxyStub()
		{
			this.theEntity = this.entity = new Theme();
		}

		public ThemeProxyStub(Theme obj)
		{
			this.theEntity = this.entity = obj;
		}

		/// <summary>
		/// When dirtyColumnsOnly is true, every column getter except ThemeId returns null unless
		/// the column is listed in the entity's ModifiedColumns, so only changed values are written
		/// out.
		/// </summary>
		public ThemeProxyStub(Theme obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		#endregion

		#region Implicit Conversion to Theme
		
		/// <summary>
		/// Goes through Entity, so a stub whose entity is null hands back a new empty Theme;
		/// converting a null stub throws NullReferenceException.
		/// </summary>
		public static implicit operator Theme(ThemeProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region Public _x_Method - [private members]

		public Type GetEntityType()
		{
			return typeof(Theme);
		}

		#endregion

		#region Public Properties

		public System.Nullable<System.Int32> ThemeId
		{
			get
			{
				// ThemeId skips IncludeColumn, so the key is written even under dirtyColumnsOnly.
				// For a deleted row it reads the column's original value, so the key still
				// identifies the row.
				return (!this.Entity.es.IsDeleted) ? this.Entity.ThemeId : (System.Nullable<System.Int32>)this.Entity.GetOriginalColumnValue(ThemeMetadata.ColumnNames.ThemeId);
			}
			set
			{
				this.Entity.ThemeId = value;
			}
		}

		/// <summary>
		/// The null returned when IncludeColumn is false cannot be told apart from a stored null.
		/// The setter writes whether or not the column would be included on read.
		/// </summary>
		public System.Nullable<System.Boolean> Protected
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.Protected)) ? this.Entity.Protected : (System.Nullable<System.Boolean>)null;
			}
			set
			{
				this.Entity.Protected = value;
			}
		}

		public System.Nullable<System.Boolean> DefaultTheme
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.DefaultTheme)) ? this.Entity.DefaultTheme : (System.Nullable<System.Boolean>)null;
			}
			set
			{
				this.Entity.DefaultTheme = value;
			}
		}

		public System.String Name
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.Name)) ? this.Entity.Name : null;
			}
			set
			{
				this.Entity.Name = value;
			}
		}

		public System.Nullable<System.Int32> ButtonHeight
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonHeight)) ? this.Entity.ButtonHeight : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonHeight = value;
			}
		}

		public System.Nullable<System.Int32> OverflowPanelHeight
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.OverflowPanelHeight)) ? this.Entity.OverflowPanelHeight : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.OverflowPanelHeight = value;
			}
		}

		public System.Nullable<System.Int32> DialogBackground
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.DialogBackground)) ? this.Entity.DialogBackground : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.DialogBackground = value;
			}
		}

		public System.Nullable<System.Int32> PanelColor
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.PanelColor)) ? this.Entity.PanelColor : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.PanelColor = value;
			}
		}

		public System.Nullable<System.Int32> BorderColor
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.BorderColor)) ? this.Entity.BorderColor : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.BorderColor = value;
			}
		}

		public System.Nullable<System.Int32> ButtonDialogBack
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonDialogBack)) ? this.Entity.ButtonDialogBack : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonDialogBack = value;
			}
		}

		public System.Nullable<System.Int32> ButtonMouseOverBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonMouseOverBegin)) ? this.Entity.ButtonMouseOverBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonMouseOverBegin = value;
			}
		}

		public System.Nullable<System.Int32> ButtonMouseOverEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonMouseOverEnd)) ? this.Entity.ButtonMouseOverEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonMouseOverEnd = value;
			}
		}

		public System.Nullable<System.Int32> ButtonMouseOverMiddleBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonMouseOverMiddleBegin)) ? this.Entity.ButtonMouseOverMiddleBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonMouseOverMiddleBegin = value;
			}
		}

		public System.Nullable<System.Int32> ButtonMouseOverMiddleEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonMouseOverMiddleEnd)) ? this.Entity.ButtonMouseOverMiddleEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonMouseOverMiddleEnd = value;
			}
		}

		public System.Nullable<System.Int32> ButtonNormalBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonNormalBegin)) ? this.Entity.ButtonNormalBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonNormalBegin = value;
			}
		}

		public System.Nullable<System.Int32> ButtonNormalEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonNormalEnd)) ? this.Entity.ButtonNormalEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonNormalEnd = value;
			}
		}

		public System.Nullable<System.Int32> ButtonNormalMiddleBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonNormalMiddleBegin)) ? this.Entity.ButtonNormalMiddleBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonNormalMiddleBegin = value;
			}
		}

		public System.Nullable<System.Int32> ButtonNormalMiddleEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonNormalMiddleEnd)) ? this.Entity.ButtonNormalMiddleEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonNormalMiddleEnd = value;
			}
		}

		public System.Nullable<System.Int32> ButtonSelectedBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonSelectedBegin)) ? this.Entity.ButtonSelectedBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonSelectedBegin = value;
			}
		}

		public System.Nullable<System.Int32> ButtonSelectedEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonSelectedEnd)) ? this.Entity.ButtonSelectedEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonSelectedEnd = value;
			}
		}

		public System.Nullable<System.Int32> ButtonSelectedMiddleBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonSelectedMiddleBegin)) ? this.Entity.ButtonSelectedMiddleBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonSelectedMiddleBegin = value;
			}
		}

		public System.Nullable<System.Int32> ButtonSelectedMiddleEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonSelectedMiddleEnd)) ? this.Entity.ButtonSelectedMiddleEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonSelectedMiddleEnd = value;
			}
		}

		public System.Nullable<System.Int32> CaptionBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.CaptionBegin)) ? this.Entity.CaptionBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.CaptionBegin = value;
			}
		}

		public System.Nullable<System.Int32> CaptionDescBegin
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.CaptionDescBegin)) ? this.Entity.CaptionDescBegin : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.CaptionDescBegin = value;
			}
		}

		public System.Nullable<System.Int32> CaptionDescEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.CaptionDescEnd)) ? this.Entity.CaptionDescEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.CaptionDescEnd = value;
			}
		}

		public System.Nullable<System.Int32> CaptionEnd
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.CaptionEnd)) ? this.Entity.CaptionEnd : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.CaptionEnd = value;
			}
		}

		public System.Nullable<System.Int32> CaptionTextColor
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.CaptionTextColor)) ? this.Entity.CaptionTextColor : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.CaptionTextColor = value;
			}
		}

		public System.Nullable<System.Int32> MenuBackColor
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.MenuBackColor)) ? this.Entity.MenuBackColor : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.MenuBackColor = value;
			}
		}

		public System.Nullable<System.Int32> SelectedTextColor
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.SelectedTextColor)) ? this.Entity.SelectedTextColor : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.SelectedTextColor = value;
			}
		}

		public System.Nullable<System.Int32> SeparatorDark
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.SeparatorDark)) ? this.Entity.SeparatorDark : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.SeparatorDark = value;
			}
		}

		public System.Nullable<System.Int32> SeparatorLight
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.SeparatorLight)) ? this.Entity.SeparatorLight : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.SeparatorLight = value;
			}
		}

		public System.Nullable<System.Int32> TextColor
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.TextColor)) ? this.Entity.TextColor : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.TextColor = value;
			}
		}

		public System.Nullable<System.Int32> AlternateData
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.AlternateData)) ? this.Entity.AlternateData : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.AlternateData = value;
			}
		}

		public System.Nullable<System.Int32> PaintAngle
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.PaintAngle)) ? this.Entity.PaintAngle : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.PaintAngle = value;
			}
		}

		/// <summary>
		/// PaintRatio is the only column here held as a Double; the others besides Name and the two
		/// flags are Int32.
		/// </summary>
		public System.Nullable<System.Double> PaintRatio
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.PaintRatio)) ? this.Entity.PaintRatio : (System.Nullable<System.Double>)null;
			}
			set
			{
				this.Entity.PaintRatio = value;
			}
		}

		public System.Nullable<System.Int32> ButtonDialogOuterBorder
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonDialogOuterBorder)) ? this.Entity.ButtonDialogOuterBorder : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonDialogOuterBorder = value;
			}
		}

		public System.Nullable<System.Int32> ButtonDialogInnerBorder
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.ButtonDialogInnerBorder)) ? this.Entity.ButtonDialogInnerBorder : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.ButtonDialogInnerBorder = value;
			}
		}

		public System.Nullable<System.Int32> GrouperTitleBack
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.GrouperTitleBack)) ? this.Entity.GrouperTitleBack : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.GrouperTitleBack = value;
			}
		}

		public System.Nullable<System.Int32> GrouperBorder
		{
			get
			{
				return (this.IncludeColumn(ThemeMetadata.ColumnNames.GrouperBorder)) ? this.Entity.GrouperBorder : (System.Nullable<System.Int32>)null;
			}
			set
			{
				this.Entity.GrouperBorder = value;
			}
		}


		/// <summary>
		/// Exposes the row state as its enum name, such as "Modified", so it survives XML.
		/// Assigning it goes through TheRowState and resets the entity's tracking.
		/// </summary>
		public System.String esRowState
		{
			get
			{
				return TheRowState;
			}
			set
			{
				TheRowState = value;
			}
		}

		/// <summary>
		/// The setter appends to the entity's existing list rather than replacing it, so assigning
		/// the same names twice leaves duplicates.
		/// </summary>
		public List<String> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		/// <summary>
		/// Hidden from XML because XmlSerializer cannot handle a Dictionary; _x_ExtraColumns
		/// carries the same data as an array.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get
			{
				return this.Entity.GetExtraColumns();
			}
			set
			{
				this.Entity.SetExtraColumns(value);
			}
		}

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Copies each key/value pair into a DictionaryEntry array of the same size; for
				// example, two extra columns give an array of length 2 filled at indexes 0 and 1.
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] extraColumnsArray = new DictionaryEntry[extraColumns.Count];

				int i = 0;
				foreach (KeyValuePair<string, object> kvp in extraColumns)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;

					extraColumnsArray[i] = entry;
					i += 1;
				}

				return extraColumnsArray;
			}
			set
			{
				// Builds a new table from the array and hands it to SetExtraColumns. A repeated
				// key makes Dictionary.Add throw ArgumentException, a key that is not a string
				// throws InvalidCastException, and a null array throws when enumerated.
				Dictionary<string, object> extraColumnsTable = new Dictionary<string, object>();

				foreach (DictionaryEntry entry in value)
				{
					extraColumnsTable.Add((string)entry.Key, entry.Value);
				}

				this.Entity.SetExtraColumns(extraColumnsTable);
			}
		}


		#endregion

		#region Private Properties

		/// <summary>
		/// Creates a Theme the first time it finds the field null and stores it in both fields, so
		/// the column properties never see a null entity.
		/// </summary>
		[XmlIgnore]
		public Theme Entity
		{
			get
			{
				if (entity == null)
				{
					theEntity = entity = new Theme();
				}
				return entity;
			}
			set { theEntity = entity = value; }
		}


		/// <summary>
		/// Uses theEntity directly, so unlike Entity it creates nothing when the field is null.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case first calls AcceptChanges to reset the entity to an unchanged baseline
				// and then reapplies the requested state. A string that matches no case leaves the
				// entity untouched.
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						// The names are copied before AcceptChanges runs. They can then be added
						// back once the state is forced to Modified, whatever AcceptChanges does
						// to the list. Because the copy is taken from the live list, names
						// assigned through ModifiedColumns beforehand are kept.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						// Marking a row deleted right after AcceptChanges treats it as an existing
						// row being removed, not as an unsaved addition.
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// With dirtyColumnsOnly, a column is included only if ModifiedColumns exists and contains
		/// it, whether or not the row is deleted. Otherwise every column is included unless the row
		/// is deleted. For example, a deleted row without dirtyColumnsOnly returns null from every
		/// column getter except ThemeId.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if (dirtyColumnsOnly)
			{
				if (this.Entity.es.ModifiedColumns != null && this.Entity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else if (!this.Entity.es.IsDeleted)
			{
				include = true;
			}

			return include;
		}

		#endregion

		#region Protected Members

		/// <summary>
		/// This field and theEntity are excluded from both binary and XML serialization, so the
		/// entity reaches the output only through the public column properties.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public Theme entity;

		/// <summary>
		/// Typed as the esEntity base but always assigned together with entity, so the row-state
		/// code and the column properties share one object.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Not serialized, so a stub rebuilt from XML always starts with this false and includes
		/// every column of a row that is not deleted.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		#endregion
	}

}
