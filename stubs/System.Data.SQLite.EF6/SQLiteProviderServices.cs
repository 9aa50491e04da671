// Stand-in for System.Data.SQLite.EF6.SQLiteProviderServices: the Entity Framework 6 provider services over System.Data.SQLite.
// It gives the provider manifest and turns Entity Framework's command trees into SQLite commands (SqlGenerator).
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;

namespace System.Data.SQLite.EF6
{
    public sealed class SQLiteProviderServices : DbProviderServices
    {
        public static readonly SQLiteProviderServices Instance = new SQLiteProviderServices();

        private const string ProviderManifestToken = "SQLite";

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return ProviderManifestToken;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SQLiteProviderManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new SQLiteCommand();
            new SqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }
    }
}
