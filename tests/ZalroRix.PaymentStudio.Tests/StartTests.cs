using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Xunit;
using ZalroRix.PaymentStudio.Classes;
using ZalroRix.PaymentStudio.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Tests
{
    /// <summary>
    /// Job 1, the start on an empty data folder.
    /// </summary>
    public class StartTests : Installation
    {
        [Fact]
        public void A_new_data_folder_gets_the_built_in_administrator_linked_to_the_default_mandator_with_all_rights()
        {
            // GetUserCount fills the id, name and hash through ref for the user it finds.
            int userId = 0;
            string name = null, hash = null;
            Assert.Equal(1, User.GetUserCount(ref userId, ref name, ref hash));
            Assert.Equal("Administrator", name);
            Assert.Null(hash);   // no password: the start asks for one (password policy) and logs the single user in
            // The administrator is linked to the default mandator.
            Assert.True(new MandatorUser(KindOfDB.UserData).LoadByPrimaryKey(MandatorId, userId));
            Assert.True(MandatorUserPermission.PermissionGranted(ComponentPermission.Accounts));
            Assert.True(MandatorUserPermission.PermissionGranted(ComponentPermission.Transfers));
        }

        [Fact]
        public void The_trial_enables_the_features_the_panes_menus_and_favourites_check_but_not_the_bookkeeping_link()
        {
            // Each feature is checked on its own, with its name as the failure message.
            foreach (Feature feature in new[] { Feature.Payments, Feature.Household, Feature.EDocumentCenter, Feature.Accounts,
                Feature.ESRDownload, Feature.DirectDebit, Feature.PmV6Import, Feature.ESRList, Feature.DTAList,
                Feature.CategoryAllocationRules, Feature.AddNewAccount })
                Assert.True(UserContext.Instance.IsEnabled(feature), feature.ToString());
            // The bookkeeping link stays off during the trial.
            Assert.False(UserContext.Instance.IsEnabled(Feature.Winfibu));
            // The main window's title names the product (its ProductCodes row) and the trial.
            Assert.StartsWith("PaymentStudio (", ZalroRix.Shared.DAL.DalWelletro.ProductInformation.GetMainWindowTitle());
        }

        [Fact]
        public void The_migration_step_passes_the_databases_a_new_installation_gets()
        {
            // Program.Startup's three calls: shared data, e-payment data and user data, each at the version the program expects.
            Assert.True(DBMigration.MigrateDatabase(KindOfDB.EBanking));
            Assert.True(DBMigration.MigrateDatabase(KindOfDB.LSV));
            Assert.True(DBMigration.MigrateDatabase(KindOfDB.PayMaker32));
            // After migration, the user data reports the major version the program expects.
            Assert.Equal(DBMigration.ExpectedVersion(KindOfDB.PayMaker32), DBMigration.GetMajorVersion(KindOfDB.PayMaker32));
        }

        [Fact]
        public void The_integrity_check_passes_the_program_signed_with_its_key_and_refuses_a_changed_file()
        {
            var test = new SecurityTest();
            Assert.True(test.IsStrongNameValidOK(typeof(MainForm).Assembly));
            Assert.True(test.IsStrongNameValidOK(typeof(UserContext).Assembly));

            // The changed copy goes to the test folder. The loaded assembly on disk is never
            // touched.
            string changed = Path.Combine(Folder, "ZalroRix.PaymentStudio.exe");
            byte[] file = File.ReadAllBytes(typeof(MainForm).Assembly.Location);
            int at = Array.LastIndexOf(file, (byte)'Z');   // a byte the strong-name signature covers
            file[at] = (byte)'Y';
            File.WriteAllBytes(changed, file);
            bool wasVerified = false;
            // The unchanged file passes first, so the false result below comes from the one
            // changed byte.
            Assert.True(NativeMethods.CheckSignature(typeof(MainForm).Assembly.Location, true, ref wasVerified));
            Assert.False(NativeMethods.CheckSignature(changed, true, ref wasVerified));
        }

        [Fact]
        public void A_second_start_hands_its_arguments_to_the_running_program_which_answers_with_its_user()
        {
            // The running program's channel as StartupWhenNotRunning opens it.
            string port = "paymentstudio-tests-" + Guid.NewGuid().ToString("N");
            // A random port name, so it cannot collide with a running program or an earlier test.
            var channel = new IpcChannel(new System.Collections.Hashtable { ["portName"] = port }, null, null);
            ChannelServices.RegisterChannel(channel, false);
            try
            {
                // SingleCall: each remote call gets a new ArgsReceiver.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(ArgsReceiver), port, WellKnownObjectMode.SingleCall);

                var receiver = (ArgsReceiver)Activator.GetObject(typeof(ArgsReceiver), "ipc://" + port + "/" + port);
                // The answer is the receiving process's user, not the name passed in.
                Assert.Equal(Environment.UserName, receiver.SetNewArgs(new[] { "/a", "b" }, "someone"));
            }
            finally
            {
                // Unregistering in finally keeps a failed assert from leaving the channel
                // registered for later tests.
                ChannelServices.UnregisterChannel(channel);
            }
        }
    }
}
