/*
 * Maps one row of the main.fg_seltedor_invoice_items table to an object for LINQ to SQL, using the
 * same setter pattern as the invoice class: compare, raise PropertyChanging, store, then raise
 * PropertyChanged. InvoiceID, Position and RowID are nullable integers, while the amounts, the
 * quantity, the unit, the name and the account are kept as text. The class declares no
 * association, so any link from an item to an invoice has to be written in the query through
 * InvoiceID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace SELLAZA.DataMigration.Finance.DB
{
	/// <summary>
	/// This exact qualified name is used in the generated SQL, so the table must exist under it.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name = "main.fg_seltedor_invoice_items")]
	public class FGSelteDorInvoiceItems : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared empty-name args object serves every PropertyChanging call, so listeners are
		/// not told which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		private string _incomeAccount;
		
		/// <summary>
		/// This is a plain nullable column; setting it neither loads nor checks any invoice row.
		/// </summary>
		private int? _invoiceID;
		
		/// <summary>
		/// The amounts and the quantity are independent strings and nothing here computes one from
		/// another: setting Quantity to "2" with ItemAmount "3.50" leaves TotalItemAmount unchanged
		/// unless the caller also writes "7.00".
		/// </summary>
		private string _itemAmount;
		
		private string _name;
		
		/// <summary>
		/// The position is stored as assigned; duplicates or gaps within one invoice are not
		/// checked here.
		/// </summary>
		private int? _position;
		
		private string _quantity;
		
		private int? _rowID;
		
		private string _totalItemAmount;
		
		private string _unit;
		
    	/// <summary>
    	/// LINQ to SQL creates instances through this parameterless constructor, and every field
    	/// starts as null.
    	/// </summary>
    	public FGSelteDorInvoiceItems()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_incomeAccount", Name="income_account", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string IncomeAccount
		{
			get
			{
				return this._incomeAccount;
			}
			set
			{
				if ((this._incomeAccount != value))
				{
					this.SendPropertyChanging();
					this._incomeAccount = value;
					this.SendPropertyChanged("IncomeAccount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_invoiceID", Name="invoice_id", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? InvoiceID
		{
			get
			{
				return this._invoiceID;
			}
			set
			{
				// The lifted int? comparison means null to 3 raises both events, while 3 to 3
				// raises none.
				if ((this._invoiceID != value))
				{
					this.SendPropertyChanging();
					this._invoiceID = value;
					this.SendPropertyChanged("InvoiceID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_itemAmount", Name="item_amount", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ItemAmount
		{
			get
			{
				return this._itemAmount;
			}
			set
			{
				if ((this._itemAmount != value))
				{
					this.SendPropertyChanging();
					this._itemAmount = value;
					this.SendPropertyChanged("ItemAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", Name="name", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_position", Name="position", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? Position
		{
			get
			{
				return this._position;
			}
			set
			{
				if ((this._position != value))
				{
					this.SendPropertyChanging();
					this._position = value;
					this.SendPropertyChanged("Position");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_quantity", Name="quantity", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Quantity
		{
			get
			{
				return this._quantity;
			}
			set
			{
				if ((this._quantity != value))
				{
					this.SendPropertyChanging();
					this._quantity = value;
					this.SendPropertyChanged("Quantity");
				}
			}
		}
		
		/// <summary>
		/// The database generates this key on insert; AutoSync.Never means it is not copied back,
		/// so RowID keeps its previous value after SubmitChanges.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rowID", Name="row_id", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? RowID
		{
			get
			{
				return this._rowID;
			}
			set
			{
				if ((this._rowID != value))
				{
					this.SendPropertyChanging();
					this._rowID = value;
					this.SendPropertyChanged("RowID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_totalItemAmount", Name="total_item_amount", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string TotalItemAmount
		{
			get
			{
				return this._totalItemAmount;
			}
			set
			{
				if ((this._totalItemAmount != value))
				{
					this.SendPropertyChanging();
					this._totalItemAmount = value;
					this.SendPropertyChanged("TotalItemAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_unit", Name="unit", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Unit
		{
			get
			{
				return this._unit;
			}
			set
			{
				if ((this._unit != value))
				{
					this.SendPropertyChanging();
					this._unit = value;
					this.SendPropertyChanged("Unit");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The changing event is raised only when there is a subscriber, and it must precede the
		/// store so a tracking DataContext can copy the original values first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Each call creates new args that carry the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
