/*
 * A DbLinq DataContext that exposes one Table<T> per source table, so customers, member types,
 * options and related lookup data are queried through typed tables bound to one connection. The
 * constructors differ only in how the connection, mapping source and SQL vendor reach the base
 * class. The table properties call GetTable<T> on every access rather than caching the result.
 */
using System.Data;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;
using DbLinq.Vendor;

namespace SELLAZA.DataMigration.DB
{
    public class main : DataContext
    {
        /// <summary>
        /// Each table property is a thin accessor, and repeated reads ask the context for the table
        /// again.
        /// </summary>
        public Table<AdditionalCost> AdditionalCost
        {
            get
            {
                return this.GetTable<AdditionalCost>();
            }
        }

        public Table<Customer> Customer
        {
            get
            {
                return this.GetTable<Customer>();
            }
        }

        public Table<CustomerTitle> CustomerTitle
        {
            get
            {
                return this.GetTable<CustomerTitle>();
            }
        }

        public Table<Functions> Functions
        {
            get
            {
                return this.GetTable<Functions>();
            }
        }

        public Table<MemberType> MemberType
        {
            get
            {
                return this.GetTable<MemberType>();
            }
        }

        public Table<Options> Options
        {
            get
            {
                return this.GetTable<Options>();
            }
        }

        public Table<MemberTypeSTV> MemberTypeSTV
        {
            get
            {
                return this.GetTable<MemberTypeSTV>();
            }
        }

        public Table<MemberTypeSTVLink> MemberTypeSTVLink
        {
            get
            {
                return this.GetTable<MemberTypeSTVLink>();
            }
        }

        /// <summary>
        /// With a bare IDbConnection the SQLite vendor is chosen, so any other database needs the
        /// overload that takes an IVendor.
        /// </summary>
        public main(IDbConnection connection)
            :
                base(connection, new DbLinq.Sqlite.SqliteVendor())
        {
        }

        public main(IDbConnection connection, IVendor sqlDialect) :
                base(connection, sqlDialect)
        {
        }

        public main(IDbConnection connection, MappingSource mappingSource, IVendor sqlDialect) :
                base(connection, mappingSource, sqlDialect)
        {
        }

        /// <summary>
        /// These overloads pass no vendor and leave that choice to the base constructor.
        /// </summary>
        public main(string connectionString) :
                base(connectionString)
        {
        }

        public main(string connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }

        public main(IDbConnection connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }
    }
}
