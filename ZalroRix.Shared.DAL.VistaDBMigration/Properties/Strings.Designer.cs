// Designer class of Strings.resx (the resource class this assembly's code reads; the .resx was not in the tree).
namespace ZalroRix.Shared.DAL.VistaDBMigration {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.Shared.DAL.VistaDBMigration.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Account {
            get { return ResourceManager.GetString("Account", resourceCulture); }
        }

        internal static string CheckDatabase {
            get { return ResourceManager.GetString("CheckDatabase", resourceCulture); }
        }

        internal static string CreatingPmUserData {
            get { return ResourceManager.GetString("CreatingPmUserData", resourceCulture); }
        }

        internal static string IgnoringEsrOfExistingAccount {
            get { return ResourceManager.GetString("IgnoringEsrOfExistingAccount", resourceCulture); }
        }

        internal static string IgnoringInactiveAccount {
            get { return ResourceManager.GetString("IgnoringInactiveAccount", resourceCulture); }
        }

        internal static string IgnoringOlderActiveAccount {
            get { return ResourceManager.GetString("IgnoringOlderActiveAccount", resourceCulture); }
        }

        internal static string ImportingAccountTransactions {
            get { return ResourceManager.GetString("ImportingAccountTransactions", resourceCulture); }
        }

        internal static string ImportingActiveAccount {
            get { return ResourceManager.GetString("ImportingActiveAccount", resourceCulture); }
        }

        internal static string ImportingConfigurationAddons {
            get { return ResourceManager.GetString("ImportingConfigurationAddons", resourceCulture); }
        }

        internal static string ImportingConfigurationBase {
            get { return ResourceManager.GetString("ImportingConfigurationBase", resourceCulture); }
        }

        internal static string ImportingESR {
            get { return ResourceManager.GetString("ImportingESR", resourceCulture); }
        }

        internal static string ImportingMandator {
            get { return ResourceManager.GetString("ImportingMandator", resourceCulture); }
        }

        internal static string ImportingNewAccount {
            get { return ResourceManager.GetString("ImportingNewAccount", resourceCulture); }
        }

        internal static string ImportingNewerActiveAccount {
            get { return ResourceManager.GetString("ImportingNewerActiveAccount", resourceCulture); }
        }

        internal static string LineNr {
            get { return ResourceManager.GetString("LineNr", resourceCulture); }
        }

        internal static string MandatorDBNotFound {
            get { return ResourceManager.GetString("MandatorDBNotFound", resourceCulture); }
        }

        internal static string MandatorNr {
            get { return ResourceManager.GetString("MandatorNr", resourceCulture); }
        }

        internal static string MappingAccountToExistingAccount {
            get { return ResourceManager.GetString("MappingAccountToExistingAccount", resourceCulture); }
        }

        internal static string MergingAccounts {
            get { return ResourceManager.GetString("MergingAccounts", resourceCulture); }
        }

        internal static string MigratingVistaDB {
            get { return ResourceManager.GetString("MigratingVistaDB", resourceCulture); }
        }

        internal static string RowImportErrors {
            get { return ResourceManager.GetString("RowImportErrors", resourceCulture); }
        }

        internal static string UpdateConfigurationVersionMsg {
            get { return ResourceManager.GetString("UpdateConfigurationVersionMsg", resourceCulture); }
        }

        internal static string UpgradeFailure {
            get { return ResourceManager.GetString("UpgradeFailure", resourceCulture); }
        }

        internal static string UpgradeFailureOnStep {
            get { return ResourceManager.GetString("UpgradeFailureOnStep", resourceCulture); }
        }

        internal static string UpgradeSuccessful {
            get { return ResourceManager.GetString("UpgradeSuccessful", resourceCulture); }
        }

        internal static string UpgradingMandator {
            get { return ResourceManager.GetString("UpgradingMandator", resourceCulture); }
        }

        internal static string UpgradingPmWelletro {
            get { return ResourceManager.GetString("UpgradingPmWelletro", resourceCulture); }
        }
    }
}
