// Designer class of Strings.resx (the resource class this assembly's code reads; the .resx was not in the tree).
namespace ZalroRix.Shared.Printing {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.Shared.Printing.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string String2 {
            get { return ResourceManager.GetString("String2", resourceCulture); }
        }

        internal static string String4 {
            get { return ResourceManager.GetString("String4", resourceCulture); }
        }

        internal static string String5 {
            get { return ResourceManager.GetString("String5", resourceCulture); }
        }

        internal static string String6 {
            get { return ResourceManager.GetString("String6", resourceCulture); }
        }

        internal static string String7 {
            get { return ResourceManager.GetString("String7", resourceCulture); }
        }

        internal static string String8 {
            get { return ResourceManager.GetString("String8", resourceCulture); }
        }

        internal static string String9 {
            get { return ResourceManager.GetString("String9", resourceCulture); }
        }

        internal static string String10 {
            get { return ResourceManager.GetString("String10", resourceCulture); }
        }

        internal static string String11 {
            get { return ResourceManager.GetString("String11", resourceCulture); }
        }

        internal static string String12 {
            get { return ResourceManager.GetString("String12", resourceCulture); }
        }

        internal static string String13 {
            get { return ResourceManager.GetString("String13", resourceCulture); }
        }

        internal static string String14 {
            get { return ResourceManager.GetString("String14", resourceCulture); }
        }

        internal static string String17 {
            get { return ResourceManager.GetString("String17", resourceCulture); }
        }

        internal static string String18 {
            get { return ResourceManager.GetString("String18", resourceCulture); }
        }

        internal static string QuestionRestorePrintTemplate {
            get { return ResourceManager.GetString("QuestionRestorePrintTemplate", resourceCulture); }
        }

        internal static string QuestionTitleRestorePrintTemplate {
            get { return ResourceManager.GetString("QuestionTitleRestorePrintTemplate", resourceCulture); }
        }
    }
}
