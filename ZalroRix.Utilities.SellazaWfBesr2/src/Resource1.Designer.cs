namespace ZalroRix.Utilities.SellazaWfBesr2 {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Utilities.SellazaWfBesr2.Resource1", typeof(Resource1).Assembly);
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
        
        internal static string CommandLineParameterError {
            get {
                return ResourceManager.GetString("CommandLineParameterError", resourceCulture);
            }
        }
        
        internal static string InitEnvironmentFailed {
            get {
                return ResourceManager.GetString("InitEnvironmentFailed", resourceCulture);
            }
        }
        
        internal static string NoEsrData {
            get {
                return ResourceManager.GetString("NoEsrData", resourceCulture);
            }
        }
        
        internal static string StartupFailed {
            get {
                return ResourceManager.GetString("StartupFailed", resourceCulture);
            }
        }
        
        internal static string StartupFailedCaption {
            get {
                return ResourceManager.GetString("StartupFailedCaption", resourceCulture);
            }
        }
        
        internal static string SyntaxError {
            get {
                return ResourceManager.GetString("SyntaxError", resourceCulture);
            }
        }
        
        internal static string WarningQRCantBeProcessed {
            get {
                return ResourceManager.GetString("WarningQRCantBeProcessed", resourceCulture);
            }
        }
    }
}
