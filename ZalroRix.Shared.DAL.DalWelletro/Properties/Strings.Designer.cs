// Designer class of Strings.resx (the resource class this assembly's code reads; the .resx was not in the tree).
namespace ZalroRix.Shared.DAL.DalWelletro {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.Shared.DAL.DalWelletro.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DEMO_LICENCE {
            get { return ResourceManager.GetString("DEMO_LICENCE", resourceCulture); }
        }

        internal static string OnlineCheckRequired {
            get { return ResourceManager.GetString("OnlineCheckRequired", resourceCulture); }
        }

        internal static string REGISTRATION {
            get { return ResourceManager.GetString("REGISTRATION", resourceCulture); }
        }

        internal static string REGISTRATION_DOWNGRADE_NOT_ALLOWED {
            get { return ResourceManager.GetString("REGISTRATION_DOWNGRADE_NOT_ALLOWED", resourceCulture); }
        }

        internal static string REGISTRATION_EXPIRED {
            get { return ResourceManager.GetString("REGISTRATION_EXPIRED", resourceCulture); }
        }

        internal static string REGISTRATION_FAILED {
            get { return ResourceManager.GetString("REGISTRATION_FAILED", resourceCulture); }
        }

        internal static string REGISTRATION_LOCKED {
            get { return ResourceManager.GetString("REGISTRATION_LOCKED", resourceCulture); }
        }

        internal static string REGISTRATION_SUCCESS {
            get { return ResourceManager.GetString("REGISTRATION_SUCCESS", resourceCulture); }
        }

        internal static string REGISTRATION_WRONG_PRODUCT {
            get { return ResourceManager.GetString("REGISTRATION_WRONG_PRODUCT", resourceCulture); }
        }

        internal static string Registration_WrongPrgVersion {
            get { return ResourceManager.GetString("Registration_WrongPrgVersion", resourceCulture); }
        }

        internal static string String1 {
            get { return ResourceManager.GetString("String1", resourceCulture); }
        }
    }
}
