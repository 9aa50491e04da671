namespace ZalroRix.Shared.GUI {
    /// <summary>
    /// The pictures of ZalroRix.Shared.GUI. Those the core holds come from ZalroRix.Shared.Core.Images; missing pictures are blank placeholders.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Images() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZalroRix.Shared.GUI.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static System.Drawing.Bitmap bm {
            get {
                object obj = ResourceManager.GetObject("bm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap cm {
            get {
                object obj = ResourceManager.GetObject("cm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap dbToDbTransferAnimation {
            get {
                object obj = ResourceManager.GetObject("dbToDbTransferAnimation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap export {
            get {
                return global::ZalroRix.Shared.Core.Images.export;
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap info {
            get {
                return global::ZalroRix.Shared.Core.Images.info;
            }
        }
        
        public static System.Drawing.Bitmap key32 {
            get {
                object obj = ResourceManager.GetObject("key32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Lock32 {
            get {
                object obj = ResourceManager.GetObject("Lock32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap log {
            get {
                object obj = ResourceManager.GetObject("log", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap lupe {
            get {
                return global::ZalroRix.Shared.Core.Images.lupe;
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap mand32 {
            get {
                return global::ZalroRix.Shared.Core.Images.mand32;
            }
        }
        
        public static System.Drawing.Bitmap newDataDir {
            get {
                object obj = ResourceManager.GetObject("newDataDir", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap nok16 {
            get {
                return global::ZalroRix.Shared.Core.Images.nok16;
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap ok16 {
            get {
                return global::ZalroRix.Shared.Core.Images.ok16;
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap page_add {
            get {
                return global::ZalroRix.Shared.Core.Images.page_add;
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap page_del {
            get {
                return global::ZalroRix.Shared.Core.Images.page_del;
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap page_white_edit {
            get {
                return global::ZalroRix.Shared.Core.Images.page_white_edit;
            }
        }
        
        public static System.Drawing.Bitmap paymaker32 {
            get {
                object obj = ResourceManager.GetObject("paymaker32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap paymakerbox_p1 {
            get {
                object obj = ResourceManager.GetObject("paymakerbox_p1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap restore {
            get {
                object obj = ResourceManager.GetObject("restore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap save {
            get {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap scanner {
            get {
                object obj = ResourceManager.GetObject("scanner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap screen {
            get {
                object obj = ResourceManager.GetObject("screen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap stop {
            get {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap update {
            get {
                object obj = ResourceManager.GetObject("update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap user_32 {
            get {
                return global::ZalroRix.Shared.Core.Images.user_32;
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap warning {
            get {
                return global::ZalroRix.Shared.Core.Images.warning;
            }
        }
        
        public static System.Drawing.Bitmap warning32 {
            get {
                object obj = ResourceManager.GetObject("warning32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>The picture of ZalroRix.Shared.Core.Images.</summary>
        public static System.Drawing.Bitmap WinFibu32 {
            get {
                return global::ZalroRix.Shared.Core.Images.WinFibu32;
            }
        }
        public static System.Drawing.Bitmap bulb {
            get {
                object obj = ResourceManager.GetObject("bulb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap replace {
            get {
                object obj = ResourceManager.GetObject("replace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap sellaza_icon_about {
            get {
                object obj = ResourceManager.GetObject("sellaza_icon_about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
    }
}
