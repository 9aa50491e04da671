// Designer class of Strings.resx (the resource class this assembly's code reads; the .resx was not in the tree).
namespace ZalroRix.Shared.DAL.DalShared {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.Shared.DAL.DalShared.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CipherDbToFile {
            get { return ResourceManager.GetString("CipherDbToFile", resourceCulture); }
        }

        internal static string ExceptionExecutingCommandInScript {
            get { return ResourceManager.GetString("ExceptionExecutingCommandInScript", resourceCulture); }
        }

        internal static string ExecutionOfQuery {
            get { return ResourceManager.GetString("ExecutionOfQuery", resourceCulture); }
        }

        internal static string LoadOfCollection {
            get { return ResourceManager.GetString("LoadOfCollection", resourceCulture); }
        }

        internal static string LoadOfCollectionWithSqlAccessType {
            get { return ResourceManager.GetString("LoadOfCollectionWithSqlAccessType", resourceCulture); }
        }

        internal static string SavingOfCollection {
            get { return ResourceManager.GetString("SavingOfCollection", resourceCulture); }
        }

        internal static string SavingOfEntity {
            get { return ResourceManager.GetString("SavingOfEntity", resourceCulture); }
        }

        internal static string String1 {
            get { return ResourceManager.GetString("String1", resourceCulture); }
        }

        internal static string String2 {
            get { return ResourceManager.GetString("String2", resourceCulture); }
        }

        internal static string String20 {
            get { return ResourceManager.GetString("String20", resourceCulture); }
        }

        internal static string String21 {
            get { return ResourceManager.GetString("String21", resourceCulture); }
        }

        internal static string String4 {
            get { return ResourceManager.GetString("String4", resourceCulture); }
        }

        internal static string UpgradeFailureOnStep {
            get { return ResourceManager.GetString("UpgradeFailureOnStep", resourceCulture); }
        }

        internal static string UpgradeSuccessful {
            get { return ResourceManager.GetString("UpgradeSuccessful", resourceCulture); }
        }

        internal static string UpgradingToVersion {
            get { return ResourceManager.GetString("UpgradingToVersion", resourceCulture); }
        }
    }
}
