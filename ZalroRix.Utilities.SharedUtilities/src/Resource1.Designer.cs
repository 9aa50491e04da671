namespace ZalroRix.Utilities.SharedUtilities {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Utilities.SharedUtilities.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Booking date {0}: the calculated closing balance {1} differs from the closing balance {2} given by the bank..
        /// </summary>
        internal static string BalanceError {
            get {
                return ResourceManager.GetString("BalanceError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Booking date {0}: the calculated opening balance {1} differs from the opening balance {2} given by the bank..
        /// </summary>
        internal static string BalanceError2 {
            get {
                return ResourceManager.GetString("BalanceError2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Calculate missing data.
        /// </summary>
        internal static string CalculateMissingData {
            get {
                return ResourceManager.GetString("CalculateMissingData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unexpected value {0} ({1})..
        /// </summary>
        internal static string ErrorUnexpectedValue {
            get {
                return ResourceManager.GetString("ErrorUnexpectedValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The balances of the transaction cannot be calculated..
        /// </summary>
        internal static string TransactionError {
            get {
                return ResourceManager.GetString("TransactionError", resourceCulture);
            }
        }
    }
}
