namespace SELLAZA.DataMigration {
    /// <summary>
    ///   A strongly-typed resource class for the SQLite scripts that create the migration target
    ///   databases: the contacts database and the finance database of a mandator.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourcesFG {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SELLAZA.DataMigration.ResourcesFG", typeof(ResourcesFG).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   The tables of the contacts database (Customer, CustomerTitle, AdditionalCost, Functions,
        ///   MemberType, Options, MemberTypeSTV, MemberTypeSTVLink).
        /// </summary>
        internal static string LanrelorDbSqliteScript {
            get {
                return ResourceManager.GetString("LanrelorDbSqliteScript");
            }
        }
        
        /// <summary>
        ///   The fg_seltedor_* tables of the finance database.
        /// </summary>
        internal static string LanrelorDbSqliteFinanceScript {
            get {
                return ResourceManager.GetString("LanrelorDbSqliteFinanceScript");
            }
        }
    }
}
