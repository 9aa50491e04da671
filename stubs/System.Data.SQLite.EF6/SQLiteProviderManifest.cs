// Stand-in for System.Data.SQLite.EF6.SQLiteProviderManifest: maps the model's types to SQLite store types and back.
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace System.Data.SQLite.EF6
{
    public sealed class SQLiteProviderManifest : DbXmlEnabledProviderManifest
    {
        public SQLiteProviderManifest()
            : base(XmlReader.Create(typeof(SQLiteProviderManifest).Assembly.GetManifestResourceStream("System.Data.SQLite.EF6.SQLiteProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(kind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var primitiveType = edmType.EdmType as PrimitiveType;
            if (primitiveType == null)
                throw new ArgumentException($"SQLite has no store type for {edmType}.");

            string storeTypeName;
            switch (primitiveType.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int64: storeTypeName = "integer"; break;
                case PrimitiveTypeKind.Int32: storeTypeName = "int"; break;
                case PrimitiveTypeKind.Int16: storeTypeName = "smallint"; break;
                case PrimitiveTypeKind.Byte: storeTypeName = "tinyint"; break;
                case PrimitiveTypeKind.Boolean: storeTypeName = "bit"; break;
                case PrimitiveTypeKind.Double: storeTypeName = "real"; break;
                case PrimitiveTypeKind.Single: storeTypeName = "float"; break;
                case PrimitiveTypeKind.Decimal: storeTypeName = "decimal"; break;
                case PrimitiveTypeKind.String: storeTypeName = "nvarchar"; break;
                case PrimitiveTypeKind.Binary: storeTypeName = "blob"; break;
                case PrimitiveTypeKind.DateTime: storeTypeName = "datetime"; break;
                case PrimitiveTypeKind.Guid: storeTypeName = "uniqueidentifier"; break;
                default:
                    throw new NotSupportedException($"SQLite has no store type for {primitiveType.PrimitiveTypeKind}.");
            }

            // Facets such as length, precision and scale are dropped here. System.Data.SQLite
            // keeps them on the store type it returns.
            return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[storeTypeName]);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // The store schema and its mapping serve only database-first tooling, which this provider does not support.
            throw new ProviderIncompatibleException($"SQLite provides no {informationType}.");
        }
    }
}
