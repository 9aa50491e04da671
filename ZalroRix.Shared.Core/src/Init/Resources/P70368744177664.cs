/*
 * These are strongly typed accessors for the embedded resource set named after this class. The
 * first read of ResourceManager creates one manager and caches it, and every property looks up one
 * named entry through it. The optional Culture applies to all of those lookups.
 * InitEnvironment.GetProductObject builds the same base name from
 * "ZalroRix.Shared.Core.Init.Resources.P" plus a product id, so for this id it reads these same
 * entries by key.
 */
namespace ZalroRix.Shared.Core.Init.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class P70368744177664 {
        
        /// <summary>
        /// This stays null until the ResourceManager getter first runs.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// A null culture makes ResourceManager use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal P70368744177664() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // There is no lock here, so concurrent first calls may each build a manager. The
                // last assignment is kept, and both managers read the same resource set.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource name, or every lookup below
                    // fails with MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Shared.Core.Init.Resources.P70368744177664", typeof(P70368744177664).Assembly);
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
            // Setting this changes the culture used by every property getter below.
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Icon app {
            get {
                // The lookup gives null when the key is absent, so the property then returns null.
                object obj = ResourceManager.GetObject("app", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap defaultLogo {
            get {
                object obj = ResourceManager.GetObject("defaultLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DefaultNavigationButton {
            get {
                return ResourceManager.GetString("DefaultNavigationButton", resourceCulture);
            }
        }
        
        internal static string demoFeatures {
            get {
                return ResourceManager.GetString("demoFeatures", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap navBackground {
            get {
                object obj = ResourceManager.GetObject("navBackground", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PreviousEditionName {
            get {
                return ResourceManager.GetString("PreviousEditionName", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetProductResource(ProductBool) reads this key through Boolean.Parse, so the text must
        /// be "True" or "False" in any letter case.
        /// </summary>
        internal static string ShowEntryMaskWIR {
            get {
                return ResourceManager.GetString("ShowEntryMaskWIR", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap splashBackground {
            get {
                object obj = ResourceManager.GetObject("splashBackground", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
