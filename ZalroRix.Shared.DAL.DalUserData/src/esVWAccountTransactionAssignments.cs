/*
 * Maps rows of the 'VWAccountTransactionAssignments' data source to an EntitySpaces entity and a
 * matching collection. Each column is a nullable typed property whose value lives in the esEntity
 * base and is read and written by column name. Each typed property has a string twin in the nested
 * esStrings class, reached through str(); the twin parses text into the column type and formats it
 * back. SetProperty routes untyped name/value pairs either through those string twins or through
 * the typed properties, depending on the value's runtime type. The entity and the collection both
 * create a VWAccountTransactionAssignmentsQuery on demand and wire it in InitQuery. The
 * collection's Save can instead hand itself to DalDBManager.SaveCollectionWithRetry.
 */
using ZalroRix.Shared.DAL.DalShared;
using System;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VWAccountTransactionAssignments' table
	/// </summary>

	[Serializable]
	[DataContract]
	public abstract class esVWAccountTransactionAssignments : esEntity
	{
		/// <summary>
		/// Does no work of its own; every column value is held by the esEntity base and reached
		/// only through the typed getters and setters below.
		/// </summary>
		public esVWAccountTransactionAssignments()
		{
		}

		#region Database Extended Properties
						
        /// <summary>
        /// With EmitDefaultValue false, DataContract serialization leaves this member out whenever
        /// it is null. Every column property in this region carries the same attribute and follows
        /// the same get/set pattern.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.Guid> AccountTransactionId
        {
            get
            {
                // The base stores values under this literal column name, not under the property
                // name, so the string and the property must be kept in step if either is renamed.
                return base.GetSystemGuid("AccountTransactionId");
            }

            set
            {
                // OnPropertyChanged is raised only when SetSystemGuid returns true. A false result
                // skips the notification, so listeners hear nothing for that assignment.
                if(base.SetSystemGuid("AccountTransactionId", value))
				{
					OnPropertyChanged("AccountTransactionId");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.Guid> AccountId
        {
            get
            {
                return base.GetSystemGuid("AccountId");
            }

            set
            {
                if(base.SetSystemGuid("AccountId", value))
				{
					OnPropertyChanged("AccountId");
				}
            }
        }
						
        /// <summary>
        /// Holds date and time together; the string twin below formats and parses it with the
        /// current culture.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.DateTime> BookingDate
        {
            get
            {
                return base.GetSystemDateTime("BookingDate");
            }

            set
            {
                if(base.SetSystemDateTime("BookingDate", value))
				{
					OnPropertyChanged("BookingDate");
				}
            }
        }
						
        /// <summary>
        /// String columns are plain references rather than Nullable wrappers, so null itself stands
        /// for a missing value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText1
        {
            get
            {
                return base.GetSystemString("BookingText1");
            }

            set
            {
                if(base.SetSystemString("BookingText1", value))
				{
					OnPropertyChanged("BookingText1");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText2
        {
            get
            {
                return base.GetSystemString("BookingText2");
            }

            set
            {
                if(base.SetSystemString("BookingText2", value))
				{
					OnPropertyChanged("BookingText2");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText3
        {
            get
            {
                return base.GetSystemString("BookingText3");
            }

            set
            {
                if(base.SetSystemString("BookingText3", value))
				{
					OnPropertyChanged("BookingText3");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText4
        {
            get
            {
                return base.GetSystemString("BookingText4");
            }

            set
            {
                if(base.SetSystemString("BookingText4", value))
				{
					OnPropertyChanged("BookingText4");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText5
        {
            get
            {
                return base.GetSystemString("BookingText5");
            }

            set
            {
                if(base.SetSystemString("BookingText5", value))
				{
					OnPropertyChanged("BookingText5");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText6
        {
            get
            {
                return base.GetSystemString("BookingText6");
            }

            set
            {
                if(base.SetSystemString("BookingText6", value))
				{
					OnPropertyChanged("BookingText6");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText7
        {
            get
            {
                return base.GetSystemString("BookingText7");
            }

            set
            {
                if(base.SetSystemString("BookingText7", value))
				{
					OnPropertyChanged("BookingText7");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String BookingText8
        {
            get
            {
                return base.GetSystemString("BookingText8");
            }

            set
            {
                if(base.SetSystemString("BookingText8", value))
				{
					OnPropertyChanged("BookingText8");
				}
            }
        }
						
        /// <summary>
        /// Decimal keeps the scale it was given, so 12.50m and 12.5m are equal in value but format
        /// differently through the string twin.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<decimal> Amount
        {
            get
            {
                return base.GetSystemDecimal("Amount");
            }

            set
            {
                if(base.SetSystemDecimal("Amount", value))
				{
					OnPropertyChanged("Amount");
				}
            }
        }
						
        /// <summary>
        /// Stored as a nullable 32-bit integer; the string twin's setter parses text with
        /// Convert.ToInt32.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.Int32> TxIdIntraDay
        {
            get
            {
                return base.GetSystemInt32("TxIdIntraDay");
            }

            set
            {
                if(base.SetSystemInt32("TxIdIntraDay", value))
				{
					OnPropertyChanged("TxIdIntraDay");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.Int32> BookingFlag
        {
            get
            {
                return base.GetSystemInt32("BookingFlag");
            }

            set
            {
                if(base.SetSystemInt32("BookingFlag", value))
				{
					OnPropertyChanged("BookingFlag");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.Guid> AccountTransactionDescriptionId
        {
            get
            {
                return base.GetSystemGuid("AccountTransactionDescriptionId");
            }

            set
            {
                if(base.SetSystemGuid("AccountTransactionDescriptionId", value))
				{
					OnPropertyChanged("AccountTransactionDescriptionId");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.Guid> CategoryId
        {
            get
            {
                return base.GetSystemGuid("CategoryId");
            }

            set
            {
                if(base.SetSystemGuid("CategoryId", value))
				{
					OnPropertyChanged("CategoryId");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<Int32> Index
        {
            get
            {
                return base.GetSystemInt32("Index");
            }

            set
            {
                if(base.SetSystemInt32("Index", value))
				{
					OnPropertyChanged("Index");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<Int32> Flag
        {
            get
            {
                return base.GetSystemInt32("Flag");
            }

            set
            {
                if(base.SetSystemInt32("Flag", value))
				{
					OnPropertyChanged("Flag");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String Comment
        {
            get
            {
                return base.GetSystemString("Comment");
            }

            set
            {
                if(base.SetSystemString("Comment", value))
				{
					OnPropertyChanged("Comment");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<decimal> CategoryAmount
        {
            get
            {
                return base.GetSystemDecimal("CategoryAmount");
            }

            set
            {
                if(base.SetSystemDecimal("CategoryAmount", value))
				{
					OnPropertyChanged("CategoryAmount");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<System.Guid> CostCenterId
        {
            get
            {
                return base.GetSystemGuid("CostCenterId");
            }

            set
            {
                if(base.SetSystemGuid("CostCenterId", value))
				{
					OnPropertyChanged("CostCenterId");
				}
            }
        }
						
        [DataMember(EmitDefaultValue = false)]
        public virtual System.String CategoryName
        {
            get
            {
                return base.GetSystemString("CategoryName");
            }

            set
            {
                if(base.SetSystemString("CategoryName", value))
				{
					OnPropertyChanged("CategoryName");
				}
            }
        }
						
        /// <summary>
        /// Last column in this region; like the others, it is written only through the base setter
        /// and notifies only on a true result.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual System.Nullable<Int32> SplitCount
        {
            get
            {
                return base.GetSystemInt32("SplitCount");
            }

            set
            {
                if(base.SetSystemInt32("SplitCount", value))
				{
					OnPropertyChanged("SplitCount");
				}
            }
        }
        #endregion
						
		#region String Properties
		
        /// <summary>
        /// Creates the esStrings wrapper on first use and caches it in esstrings, so repeated calls
        /// return the same instance for this entity.
        /// </summary>
        public esStrings str()
        {
            if (esstrings == null)
            {
                esstrings = new esStrings(this);
            }
            return esstrings;
        }
        
		/// <summary>
		/// Text view of the entity: each property reads or writes the matching typed property on
		/// the wrapped entity, so storage and change notification stay in the typed setters.
		/// </summary>
		public sealed class esStrings
		{
			#region Constructors
			
			/// <summary>
			/// Keeps a reference to the entity, so values read through this wrapper always reflect
			/// the entity's current state.
			/// </summary>
			public esStrings(esVWAccountTransactionAssignments entity)
			{
				this.entity = entity;
			}
			
			#endregion
			
			#region Properties
			
			public System.String AccountTransactionId
			{
				get
				{
                    System.Guid? data = entity.AccountTransactionId;

                    // A null Guid? boxes to a null object, and Convert.ToString(object) returns
                    // String.Empty for that. A set value formats as the 36-character hyphenated
                    // Guid string.
                    return (System.Nullable<System.Guid>)data == null ? System.Convert.ToString(data) : System.Convert.ToString((System.Guid)data);
				}
				
				set
				{
					// Null or empty text clears the column; any other text goes to the Guid
					// constructor, which throws FormatException on malformed input.
					entity.AccountTransactionId = (System.Nullable<System.Guid>)(string.IsNullOrEmpty(value) ? (object)null : new Guid(value));
				}
			}
			
			public System.String AccountId
			{
				get
				{
                    System.Guid? data = entity.AccountId;

                    return (System.Nullable<System.Guid>)data == null ? System.Convert.ToString(data) : System.Convert.ToString((System.Guid)data);
				}
				
				set
				{
					entity.AccountId = (System.Nullable<System.Guid>)(string.IsNullOrEmpty(value) ? (object)null : new Guid(value));
				}
			}
			
			public System.String BookingDate
			{
				get
				{
                    System.DateTime? data = entity.BookingDate;

                    // A set value formats with the current culture's default date-and-time
                    // pattern, so the text depends on the thread culture.
                    return (System.Nullable<System.DateTime>)data == null ? System.Convert.ToString(data) : System.Convert.ToString((System.DateTime)data);
				}
				
				set
				{
					// Only a null string clears the date here. Any other text, the empty string
					// included, goes to Convert.ToDateTime, which parses with the current culture
					// and throws FormatException on text it cannot read.
					entity.BookingDate = (System.Nullable<System.DateTime>)(value == null ? (object)null : Convert.ToDateTime(value));
				}
			}
			
			public System.String BookingText1
			{
				get
				{
					System.String data = entity.BookingText1;

                    // Both branches call the string overload of Convert.ToString, which returns
                    // its argument unchanged, so a null column comes back as null from this
                    // getter.
                    return (System.String)data == null ? System.Convert.ToString(data) : System.Convert.ToString((System.String)data);
				}
				
				set
				{
					// Convert.ToString on a string returns it unchanged: null stays null and an
					// empty string is stored as empty, not as null.
					entity.BookingText1 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String BookingText2
			{
				get
				{
					System.String data = entity.BookingText2;

                    // A null column is returned as String.Empty, so through this getter null and
                    // empty text look the same; BookingText3 to BookingText8 behave alike.
                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.BookingText2 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String BookingText3
			{
				get
				{
					System.String data = entity.BookingText3;

                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.BookingText3 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String BookingText4
			{
				get
				{
					System.String data = entity.BookingText4;

                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.BookingText4 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String BookingText5
			{
				get
				{
					System.String data = entity.BookingText5;

                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.BookingText5 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String BookingText6
			{
				get
				{
					System.String data = entity.BookingText6;

                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.BookingText6 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String BookingText7
			{
				get
				{
					System.String data = entity.BookingText7;

                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.BookingText7 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String BookingText8
			{
				get
				{
					System.String data = entity.BookingText8;

                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.BookingText8 = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String Amount
			{
				get
				{
                    System.Decimal? data = entity.Amount;

                    // Formats with the current culture; for example, in an en-US culture a stored
                    // 12.50m reads back as "12.50", keeping its two decimal places.
                    return (System.Nullable<System.Decimal>)data == null ? System.Convert.ToString(data) : System.Convert.ToString((System.Decimal)data);
				}
				
				set
				{
					// Convert.ToDecimal parses with the current culture, so "12.50" gives 12.50m
					// under en-US but throws FormatException where the decimal separator is a
					// comma.
					entity.Amount = (System.Nullable<System.Decimal>)(string.IsNullOrEmpty(value) ? (object)null : Convert.ToDecimal(value));
				}
			}
			
			public System.String TxIdIntraDay
			{
				get
				{
					System.Int32? data = entity.TxIdIntraDay;

                    // A null value yields String.Empty; a set value formats as plain decimal
                    // digits with a leading minus sign when negative.
                    return (System.Nullable<System.Int32>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// A null or empty string stores null. Any other text must parse as a whole
					// Int32, so "12.0" throws FormatException.
					entity.TxIdIntraDay = (System.Nullable<System.Int32>)(string.IsNullOrEmpty(value) ? (object)null : Convert.ToInt32(value));
				}
			}
			
			public System.String BookingFlag
			{
				get
				{
					System.Int32? data = entity.BookingFlag;

                    return (System.Nullable<System.Int32>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// Convert.ToInt32 accepts leading and trailing spaces and a sign, so " -7 "
					// stores -7. "2147483648" exceeds Int32.MaxValue and throws OverflowException.
					entity.BookingFlag = (System.Nullable<System.Int32>)(string.IsNullOrEmpty(value) ? (object)null : Convert.ToInt32(value));
				}
			}
			
			public System.String AccountTransactionDescriptionId
			{
				get
				{
					System.Guid? data = entity.AccountTransactionDescriptionId;

                    // Same result as the AccountTransactionId getter: empty text for null, the
                    // hyphenated Guid string otherwise.
                    return (System.Nullable<System.Guid>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// Null or empty text clears the value. Guid parsing accepts the usual forms,
					// with or without dashes and braces; malformed text throws FormatException.
					entity.AccountTransactionDescriptionId = (System.Nullable<System.Guid>)(string.IsNullOrEmpty(value) ? (object)null : new Guid(value));
				}
			}
			
			public System.String CategoryId
			{
				get
				{
					System.Guid? data = entity.CategoryId;

                    return (System.Nullable<System.Guid>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.CategoryId = (System.Nullable<System.Guid>)(string.IsNullOrEmpty(value) ? (object)null : new Guid(value));
				}
			}
			
			public System.String Index
			{
				get
				{
					System.Int32? data = entity.Index;

                    return (System.Nullable<System.Int32>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// Same parsing rules as TxIdIntraDay: null or empty clears, anything else must
					// be a whole Int32.
					entity.Index = (System.Nullable<Int32>)(string.IsNullOrEmpty(value) ? (object)null : Convert.ToInt32(value));
				}
			}
			
			public System.String Flag
			{
				get
				{
					System.Int32? data = entity.Flag;

                    return (System.Nullable<System.Int32>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.Flag = (System.Nullable<Int32>)(string.IsNullOrEmpty(value) ? (object)null : Convert.ToInt32(value));
				}
			}
			
			public System.String Comment
			{
				get
				{
					System.String data = entity.Comment;

                    // Null comes back as String.Empty, matching BookingText2 and not BookingText1.
                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					entity.Comment = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String CategoryAmount
			{
				get
				{
					System.Decimal? data = entity.CategoryAmount;

                    // Yields the same text as the Amount getter, though written the other way
                    // round: empty for null, culture-formatted decimal otherwise.
                    return (System.Nullable<System.Decimal>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// Null or empty clears; otherwise culture-dependent decimal parsing, as for
					// Amount.
					entity.CategoryAmount = (System.Nullable<System.Decimal>)(string.IsNullOrEmpty(value) ? (object)null : Convert.ToDecimal(value));
				}
			}
			
			public System.String CostCenterId
			{
				get
				{
					System.Guid? data = entity.CostCenterId;

                    return (System.Nullable<System.Guid>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// Null or empty clears; other text must be a valid Guid or FormatException is
					// thrown.
					entity.CostCenterId = (System.Nullable<System.Guid>)(string.IsNullOrEmpty(value) ? (object)null : new Guid(value));
				}
			}
			
			public System.String CategoryName
			{
				get
				{
					System.String data = entity.CategoryName;

                    return (System.String)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// Stores the text as given; an empty string is kept as empty rather than
					// converted to null.
					entity.CategoryName = (System.String)(value == null ? (object)null : Convert.ToString(value));
				}
			}
			
			public System.String SplitCount
			{
				get
				{
					System.Int32? data = entity.SplitCount;

                    return (System.Nullable<System.Int32>)data != null ? System.Convert.ToString(data) : System.String.Empty;
				}
				
				set
				{
					// Null or empty clears; non-numeric text throws FormatException, and values
					// outside the Int32 range throw OverflowException.
					entity.SplitCount = (System.Nullable<Int32>)(string.IsNullOrEmpty(value) ? (object)null : Convert.ToInt32(value));
				}
			}
			

			#endregion
			
			#region Private Methods, Fields, Properties, Constructors
			
			/// <summary>
			/// The entity this wrapper reads from and writes to; it is set once, in the
			/// constructor.
			/// </summary>
			private esVWAccountTransactionAssignments entity;
			#endregion
		}
		#endregion

        #region IEntity Members

        /// <summary>
        /// Applies each entry through SetProperty in the dictionary's enumeration order. A
        /// non-string key throws InvalidCastException in the foreach, and an exception on any entry
        /// leaves the earlier entries already applied.
        /// </summary>
        public override void SetProperties(IDictionary values)
        {
            foreach(string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        public override void SetProperty(string name, object value)
        {
            // Names known to the metadata are handled by the switches below. Other names fall
            // through to the entity's extra columns or raise an error.
            if(this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // Null and string values go through the esStrings parsers, so text such as "42"
                // can set an Int32 column.
                if(value == null || value is System.String)
                {
                    // Use the strongly typed property
                    switch(name)
                    {
                        // Each case casts to string and hands off to the str() twin; a name with
                        // no case here is ignored without error.
                        case "AccountTransactionId":
							this.str().AccountTransactionId = (string)value; break;
                        case "AccountId":
							this.str().AccountId = (string)value; break;
                        case "BookingDate":
							this.str().BookingDate = (string)value; break;
                        case "BookingText1":
							this.str().BookingText1 = (string)value; break;
                        case "BookingText2":
							this.str().BookingText2 = (string)value; break;
                        case "BookingText3":
							this.str().BookingText3 = (string)value; break;
                        case "BookingText4":
							this.str().BookingText4 = (string)value; break;
                        case "BookingText5":
							this.str().BookingText5 = (string)value; break;
                        case "BookingText6":
							this.str().BookingText6 = (string)value; break;
                        case "BookingText7":
							this.str().BookingText7 = (string)value; break;
                        case "BookingText8":
							this.str().BookingText8 = (string)value; break;
                        case "Amount":
							this.str().Amount = (string)value; break;
                        case "TxIdIntraDay":
							this.str().TxIdIntraDay = (string)value; break;
                        case "BookingFlag":
							this.str().BookingFlag = (string)value; break;
                        case "AccountTransactionDescriptionId":
							this.str().AccountTransactionDescriptionId = (string)value; break;
                        case "CategoryId":
							this.str().CategoryId = (string)value; break;
                        case "Index":
							this.str().Index = (string)value; break;
                        case "Flag":
							this.str().Flag = (string)value; break;
                        case "Comment":
							this.str().Comment = (string)value; break;
                        case "CategoryAmount":
							this.str().CategoryAmount = (string)value; break;
                        case "CostCenterId":
							this.str().CostCenterId = (string)value; break;
                        case "CategoryName":
							this.str().CategoryName = (string)value; break;
                        case "SplitCount":
							this.str().SplitCount = (string)value; break;
                    }
                }
                else
                {
                    // A non-string value is assigned only when its runtime type is exactly the
                    // column type; for example, a boxed Int64 sent for Index fails the Int32
                    // check.
                    switch (name)
                    {
                        case "AccountTransactionId":
						if (value == null || value is System.Guid)
							this.AccountTransactionId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("AccountTransactionId");
						break;
						
						case "AccountId":
						if (value == null || value is System.Guid)
							this.AccountId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("AccountId");
						break;
						
						case "BookingDate":
						if (value == null || value is System.DateTime)
							this.BookingDate = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged("BookingDate");
						break;
						
						case "Amount":
						if (value == null || value is System.Decimal)
							this.Amount = (System.Nullable<System.Decimal>)value;
							OnPropertyChanged("Amount");
						break;
						
						case "TxIdIntraDay":
						if (value == null || value is System.Int32)
							this.TxIdIntraDay = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("TxIdIntraDay");
						break;
						
						case "BookingFlag":
						if (value == null || value is System.Int32)
							this.BookingFlag = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("BookingFlag");
						break;
						
						case "AccountTransactionDescriptionId":
						if (value == null || value is System.Guid)
							this.AccountTransactionDescriptionId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("AccountTransactionDescriptionId");
						break;
						
						case "CategoryId":
						if (value == null || value is System.Guid)
							this.CategoryId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("CategoryId");
						break;
						
						case "Index":
						if (value == null || value is System.Int32)
							this.Index = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("Index");
						break;
						
						case "Flag":
						if (value == null || value is System.Int32)
							this.Flag = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("Flag");
						break;
						
						case "CategoryAmount":
						if (value == null || value is System.Decimal)
							this.CategoryAmount = (System.Nullable<System.Decimal>)value;
							OnPropertyChanged("CategoryAmount");
						break;
						
						case "CostCenterId":
						if (value == null || value is System.Guid)
							this.CostCenterId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("CostCenterId");
						break;
						
						case "SplitCount":
						if (value == null || value is System.Int32)
							this.SplitCount = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("SplitCount");
						break;
						
						// The string columns (BookingText1 to BookingText8, Comment, CategoryName)
						// have no case in this switch, so non-string values for them end here and
						// are dropped without error.
						default:
							break;
					}
                }
            }
            else
            {
                // For a name absent from the metadata, ContainsColumn checks whether the entity
                // holds a column by that name, and SetColumn stores the value there.
                if (this.ContainsColumn(name))
                {
                    this.SetColumn(name, value);
                }
                else
                {
                    // Raised as a plain Exception carrying the unknown name in its message.
                    throw new Exception("SetProperty Error: '" + name + "' not found");
                }
            }
        }

        #endregion
				
		#region Query Logic
		
		/// <summary>
		/// Points the query's load callback at this entity's OnQueryLoaded. The entity's connection
		/// is copied only when the query has none, so a query with its own connection keeps it.
		/// </summary>
		protected void InitQuery(VWAccountTransactionAssignmentsQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		/// <summary>
		/// Replaces any earlier query, wires it, and then loads through Query, which now returns
		/// that same query. The result is whatever the query's Load returns.
		/// </summary>
		public bool Load(VWAccountTransactionAssignmentsQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);

			return this.Query.Load();
		}
		
		/// <summary>
		/// Creates and wires a query on first access and returns the same instance on later calls
		/// until Load replaces it.
		/// </summary>
		public VWAccountTransactionAssignmentsQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWAccountTransactionAssignmentsQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		#endregion

		/// <summary>
		/// Every property name that SetProperty looks up is checked against the metadata returned
		/// here.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return VWAccountTransactionAssignmentsMetadata.Meta();
			}
		}

        #region Private Members
        /// <summary>
        /// NonSerialized leaves this field null after binary deserialization, and str() then builds
        /// a fresh wrapper on demand.
        /// </summary>
        [NonSerialized]
        private esStrings esstrings = null;
        /// <summary>
        /// Not carried through DataContract serialization; the Query property creates a new query
        /// when it is first needed again.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        private VWAccountTransactionAssignmentsQuery query;
        #endregion
	}


	/// <summary>
	/// Collection of VWAccountTransactionAssignments entities that shares the entity's metadata and
	/// query type and adds an optional retrying Save.
	/// </summary>
	[Serializable]
	public abstract class esVWAccountTransactionAssignmentsCollection : esEntityCollection<VWAccountTransactionAssignments>
	{		
		protected override IMetadata Meta
		{
			get
			{
				return VWAccountTransactionAssignmentsMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Returns a fixed name for the collection.
		/// </summary>
		protected override string GetCollectionName()
		{
			return "VWAccountTransactionAssignmentsCollection";
		}
		
		/// <summary>
		/// Hidden from designer property browsers; like the entity's Query, it creates and wires
		/// the query on first access.
		/// </summary>
		[Browsable(false)]
		public VWAccountTransactionAssignmentsQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWAccountTransactionAssignmentsQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Mirrors the entity's Load: the given query replaces the stored one, is wired to this
		/// collection's callback and connection, and is then loaded.
		/// </summary>
		public bool Load(VWAccountTransactionAssignmentsQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);

			return this.Query.Load();
		}
        
        /// <summary>
        /// When RetryOperations is true, the whole save is handed to
        /// DalDBManager.SaveCollectionWithRetry; otherwise the base save runs directly.
        /// </summary>
        public override void Save()
        {
            if(this.RetryOperations)
            {
                // Cleared before the handoff, so any call to Save made while
                // SaveCollectionWithRetry runs takes the base.Save branch instead of entering this
                // path again.
                this.RetryOperations = false;

                try
                {
                    DalDBManager.SaveCollectionWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so the flag is back on even when the retrying save
                    // throws.
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }
		
		/// <summary>
		/// Gives the base class this collection's query, creating and wiring it first if none
		/// exists yet.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWAccountTransactionAssignmentsQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}

		/// <summary>
		/// Same wiring as the entity's InitQuery, but it borrows the collection's connection and
		/// hands loaded data to the collection's OnQueryLoaded.
		/// </summary>
		protected void InitQuery(VWAccountTransactionAssignmentsQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// The cast requires a VWAccountTransactionAssignmentsQuery; any other esDynamicQuery
		/// throws InvalidCastException here.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query) 
		{
			this.InitQuery((VWAccountTransactionAssignmentsQuery)query);
		}
		
		#region Fields
		/// <summary>
		/// Shared by Query, Load and GetDynamicQuery, so all three work on the same query instance.
		/// </summary>
		private VWAccountTransactionAssignmentsQuery query;
		/// <summary>
		/// Public and true by default, so Save uses the retrying path unless a caller turns it off.
		/// </summary>
		public bool RetryOperations = true;
		#endregion 
	}	

}
