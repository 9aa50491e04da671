using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.VistaDBMigration;

namespace ZalroRix.Shared.DAL.Tests
{
    /// <summary>
    /// The spellings of KindOfDB open the database that holds the tables they are used for.
    /// </summary>
    public class DatabaseKindTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose() => databases.Dispose();

        [Fact]
        public void The_default_mandator_gets_the_permissions_listed_in_the_shared_database()
        {
            // The template lists the permissions a user can be given (Type 1).
            var listed = new PermissionCollection(KindOfDB.PmShared);
            listed.Query.Where(listed.Query.Type == 1);
            Assert.True(listed.Query.Load());

            int mandatorId = Mandator.AddDefaultMandator();

            var granted = new MandatorUserPermissionCollection(KindOfDB.UserData);
            granted.Query.Where(granted.Query.MandatorId == mandatorId);
            Assert.True(granted.Query.Load());
            Assert.Equal(listed.Select(p => p.ComponentPermission.Value).OrderBy(v => v), granted.Select(g => g.PermissionEnum.Value).OrderBy(v => v));
        }

        [Fact]
        public void The_old_configuration_file_is_looked_for_in_the_user_data_folder()
        {
            UserContext.Instance.BaseDataPath = Path.Combine(databases.Folder, "Base");

            Assert.Equal(Path.Combine(databases.Folder, "PmConfiguration.vdb4"), VistaDbMigration.GetVistaDbPathName(KindOfDB.MasterDb));
        }
    }
}
