namespace Sellaza.Welletro.DocumentHandler.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the texts of the ISR transaction codes
    ///   (IsrTransactionCodes.resx); IsrRecord.GetTransactionCodeTranslation reads them by name.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class IsrTransactionCodes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal IsrTransactionCodes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Sellaza.Welletro.DocumentHandler.Resources.IsrTransactionCodes", typeof(IsrTransactionCodes).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
