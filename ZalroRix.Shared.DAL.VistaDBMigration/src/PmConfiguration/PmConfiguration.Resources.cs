// Designer class of the SQL resources of the configuration database steps (SQLQueries.resx of this namespace).
// The .resx with the SQL text was not in the tree, so a step that reads one throws MissingManifestResourceException.
namespace ZalroRix.Shared.DAL.VistaDBMigration.PmConfiguration {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class SQLQueries {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.Shared.DAL.VistaDBMigration.PmConfiguration.SQLQueries", typeof(SQLQueries).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string SQLServerVersion4asql {
            get { return ResourceManager.GetString("SQLServerVersion4asql", resourceCulture); }
        }

        internal static string SQLServerVersion4avdb {
            get { return ResourceManager.GetString("SQLServerVersion4avdb", resourceCulture); }
        }

        internal static string SQLServerVersion4b {
            get { return ResourceManager.GetString("SQLServerVersion4b", resourceCulture); }
        }

        internal static string SQLServerVersion4csql {
            get { return ResourceManager.GetString("SQLServerVersion4csql", resourceCulture); }
        }

        internal static string SQLServerVersion4cvdb {
            get { return ResourceManager.GetString("SQLServerVersion4cvdb", resourceCulture); }
        }

        internal static string SQLServerVersion4d {
            get { return ResourceManager.GetString("SQLServerVersion4d", resourceCulture); }
        }

        internal static string SQLServerVersion5asql {
            get { return ResourceManager.GetString("SQLServerVersion5asql", resourceCulture); }
        }

        internal static string SQLServerVersion5avdb {
            get { return ResourceManager.GetString("SQLServerVersion5avdb", resourceCulture); }
        }

        internal static string SQLServerVersion5bsql {
            get { return ResourceManager.GetString("SQLServerVersion5bsql", resourceCulture); }
        }

        internal static string SQLServerVersion5bvdb {
            get { return ResourceManager.GetString("SQLServerVersion5bvdb", resourceCulture); }
        }

        internal static string SQLServerVersion5csql {
            get { return ResourceManager.GetString("SQLServerVersion5csql", resourceCulture); }
        }

        internal static string SQLServerVersion5cvdb {
            get { return ResourceManager.GetString("SQLServerVersion5cvdb", resourceCulture); }
        }

        internal static string SQLServerVersion5dsql {
            get { return ResourceManager.GetString("SQLServerVersion5dsql", resourceCulture); }
        }

        internal static string SQLServerVersion5dvdb {
            get { return ResourceManager.GetString("SQLServerVersion5dvdb", resourceCulture); }
        }

        internal static string SQLServerVersion5fsql {
            get { return ResourceManager.GetString("SQLServerVersion5fsql", resourceCulture); }
        }

        internal static string SQLServerVersion5fvdb {
            get { return ResourceManager.GetString("SQLServerVersion5fvdb", resourceCulture); }
        }

        internal static string SQLServerVersion5gsql {
            get { return ResourceManager.GetString("SQLServerVersion5gsql", resourceCulture); }
        }

        internal static string SQLServerVersion5gvdb {
            get { return ResourceManager.GetString("SQLServerVersion5gvdb", resourceCulture); }
        }

        internal static string SQLServerVersion5hsql {
            get { return ResourceManager.GetString("SQLServerVersion5hsql", resourceCulture); }
        }

        internal static string SQLServerVersion5hvdb {
            get { return ResourceManager.GetString("SQLServerVersion5hvdb", resourceCulture); }
        }

        internal static string SQLServerVersion5i {
            get { return ResourceManager.GetString("SQLServerVersion5i", resourceCulture); }
        }

        internal static string SQLServerVersion5j {
            get { return ResourceManager.GetString("SQLServerVersion5j", resourceCulture); }
        }

        internal static string SQLServerVersion5k {
            get { return ResourceManager.GetString("SQLServerVersion5k", resourceCulture); }
        }

        internal static string SQLServerVersion5l {
            get { return ResourceManager.GetString("SQLServerVersion5l", resourceCulture); }
        }

        internal static string SQLServerVersion5m {
            get { return ResourceManager.GetString("SQLServerVersion5m", resourceCulture); }
        }

        internal static string SQLServerVersion5n {
            get { return ResourceManager.GetString("SQLServerVersion5n", resourceCulture); }
        }

        internal static string SQLServerVersion9a {
            get { return ResourceManager.GetString("SQLServerVersion9a", resourceCulture); }
        }

        internal static string SQLServerVersion9b {
            get { return ResourceManager.GetString("SQLServerVersion9b", resourceCulture); }
        }

        internal static string SQLServerVersion9c {
            get { return ResourceManager.GetString("SQLServerVersion9c", resourceCulture); }
        }

        internal static string VistaDBVersion9a {
            get { return ResourceManager.GetString("VistaDBVersion9a", resourceCulture); }
        }

        internal static string VistaDBVersion9b {
            get { return ResourceManager.GetString("VistaDBVersion9b", resourceCulture); }
        }

        internal static string VistaDBVersion9c {
            get { return ResourceManager.GetString("VistaDBVersion9c", resourceCulture); }
        }

    }
}
