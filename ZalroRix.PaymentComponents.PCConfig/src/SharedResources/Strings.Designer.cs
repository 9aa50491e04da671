namespace ZalroRix.Shared.Resources.Strings {
    /// <summary>
    ///   The shared resource texts of the mandator list (MandantContainer, MandantListPanel import this namespace).
    ///   Missing from the tree; written anew with the members the callers use.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Shared.Resources.Strings.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ADD_MANDANT {
            get {
                return ResourceManager.GetString("ADD_MANDANT", resourceCulture);
            }
        }
        
        internal static string APP_NAME {
            get {
                return ResourceManager.GetString("APP_NAME", resourceCulture);
            }
        }
        
        internal static string CONTRACT {
            get {
                return ResourceManager.GetString("CONTRACT", resourceCulture);
            }
        }
        
        internal static string DEL_CURRENT_MAN {
            get {
                return ResourceManager.GetString("DEL_CURRENT_MAN", resourceCulture);
            }
        }
        
        internal static string DEL_REFS {
            get {
                return ResourceManager.GetString("DEL_REFS", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string MANDANT {
            get {
                return ResourceManager.GetString("MANDANT", resourceCulture);
            }
        }
        
        internal static string MANDANT_SING {
            get {
                return ResourceManager.GetString("MANDANT_SING", resourceCulture);
            }
        }
        
        internal static string MANDATOR_CONTAINS_DELETED_CONTRACTS {
            get {
                return ResourceManager.GetString("MANDATOR_CONTAINS_DELETED_CONTRACTS", resourceCulture);
            }
        }
        
        internal static string MANID_NOT_DELETED {
            get {
                return ResourceManager.GetString("MANID_NOT_DELETED", resourceCulture);
            }
        }
        
        internal static string MSG_DEL_MANID_CURRENTUSER {
            get {
                return ResourceManager.GetString("MSG_DEL_MANID_CURRENTUSER", resourceCulture);
            }
        }
        
        internal static string MSG_SEL_DELETED {
            get {
                return ResourceManager.GetString("MSG_SEL_DELETED", resourceCulture);
            }
        }
        
        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        internal static string NEW_MANDANT {
            get {
                return ResourceManager.GetString("NEW_MANDANT", resourceCulture);
            }
        }
        
        internal static string USER {
            get {
                return ResourceManager.GetString("USER", resourceCulture);
            }
        }
    }
}
