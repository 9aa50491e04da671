/*
 * Maps each row of the main.AdditionalCost table to an object for LINQ to SQL, with one backing
 * field per column. Every column setter compares the new value with the stored one and, only when
 * they differ, raises PropertyChanging, assigns the field, then raises PropertyChanged with the
 * column's name. The raise-before-assign order lets a change tracker listening on PropertyChanging
 * record the old state before it is overwritten. The English-named properties at the end read the
 * same fields but write through the column setters, so edits made through them are tracked too.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace SELLAZA.DataMigration.DB
{
    [Table(Name = "main.AdditionalCost")]
    public class AdditionalCost : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// A single static instance is passed on every PropertyChanging call, so firing the event
        /// allocates nothing new.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

        private System.Nullable<float> _betrag;

        private System.Nullable<int> _dsn;

        private string _id;

        private string _konto;

        private string _kstcode;

        private string _text;

        public AdditionalCost()
        {
        }

        [Column(Storage = "_betrag", Name = "BETRAG", DbType = "REAL", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<float> BETRAG
        {
            get
            {
                return this._betrag;
            }
            set
            {
                // The comparison on nullable floats is lifted: null against null counts as equal,
                // so assigning null to a null field raises no events.
                if ((this._betrag != value))
                {
                    this.SendPropertyChanging();
                    this._betrag = value;
                    this.SendPropertyChanged("BETRAG");
                }
            }
        }

        /// <summary>
        /// DSN is the primary key, and the database assigns its value. Because AutoSync is Never,
        /// LINQ to SQL does not read the generated value back into this property after an insert.
        /// </summary>
        [Column(Storage = "_dsn", Name = "DSN", DbType = "INTEGER", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSN
        {
            get
            {
                return this._dsn;
            }
            set
            {
                if ((this._dsn != value))
                {
                    this.SendPropertyChanging();
                    this._dsn = value;
                    this.SendPropertyChanged("DSN");
                }
            }
        }

        /// <summary>
        /// Id is the only column declared non-nullable, so LINQ to SQL treats a null Id as invalid
        /// for this column.
        /// </summary>
        [Column(Storage = "_id", Name = "Id", DbType = "TEXT", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string Id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        [Column(Storage = "_konto", Name = "KONTO", DbType = "TEXT", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string KONTO
        {
            get
            {
                return this._konto;
            }
            set
            {
                if ((this._konto != value))
                {
                    this.SendPropertyChanging();
                    this._konto = value;
                    this.SendPropertyChanged("KONTO");
                }
            }
        }

        [Column(Storage = "_kstcode", Name = "KSTCODE", DbType = "TEXT", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string KSTCODE
        {
            get
            {
                return this._kstcode;
            }
            set
            {
                if ((this._kstcode != value))
                {
                    this.SendPropertyChanging();
                    this._kstcode = value;
                    this.SendPropertyChanged("KSTCODE");
                }
            }
        }

        [Column(Storage = "_text", Name = "TEXT", DbType = "TEXT", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string TEXT
        {
            get
            {
                return this._text;
            }
            set
            {
                if ((this._text != value))
                {
                    this.SendPropertyChanging();
                    this._text = value;
                    this.SendPropertyChanged("TEXT");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before the field changes, so handlers still see the old value.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Runs after the field changes, with the column name as the property name. It allocates
        /// new event args on each call.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string Text
        {
            // This getter reads the field directly, but the setter goes through TEXT so that
            // change events still fire.
            get { return _text; }
            set { TEXT = value; }
        }
        public double Amount
        {
            get { return Convert.ToDouble(_betrag); }
            // The double is narrowed to float, and precision is lost. For example, writing 0.1
            // reads back as about 0.10000000149. This setter can never store null.
            set { BETRAG = (float)value; }
        }
        public string Account
        {
            get { return _konto; }
            // Like Text, this setter routes through the column property so the change is tracked.
            set { KONTO = value; }
        }
        public string CostCenterCode
        {
            get { return _kstcode; }
            set { KSTCODE = value; }
        }
    }
}
