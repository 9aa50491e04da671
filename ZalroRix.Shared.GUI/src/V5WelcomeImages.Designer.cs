namespace ZalroRix.Shared.GUI {
    /// <summary>
    /// Pictures and check box texts of the welcome pop-ups; missing pictures are blank placeholders.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class V5WelcomeImages {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal V5WelcomeImages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZalroRix.Shared.GUI.V5WelcomeImages", typeof(V5WelcomeImages).Assembly);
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
        
        public static string ChkBox_DontShow_de {
            get {
                return ResourceManager.GetString("ChkBox_DontShow_de", resourceCulture);
            }
        }
        
        public static string ChkBox_DontShow_en {
            get {
                return ResourceManager.GetString("ChkBox_DontShow_en", resourceCulture);
            }
        }
        
        public static string ChkBox_DontShow_fr {
            get {
                return ResourceManager.GetString("ChkBox_DontShow_fr", resourceCulture);
            }
        }
        
        public static string ChkBox_DontShow_it {
            get {
                return ResourceManager.GetString("ChkBox_DontShow_it", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap DE_Pop_up_1_PM_Home {
            get {
                object obj = ResourceManager.GetObject("DE_Pop_up_1_PM_Home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DE_Pop_up_2_PM_Office {
            get {
                object obj = ResourceManager.GetObject("DE_Pop_up_2_PM_Office", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DE_PopUp_PayMaker_PRO {
            get {
                object obj = ResourceManager.GetObject("DE_PopUp_PayMaker_PRO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DE_PopUp_PayMaker_SIX {
            get {
                object obj = ResourceManager.GetObject("DE_PopUp_PayMaker_SIX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap EN_Pop_up_1_PM_Home {
            get {
                object obj = ResourceManager.GetObject("EN_Pop_up_1_PM_Home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap EN_Pop_up_2_PM_Office {
            get {
                object obj = ResourceManager.GetObject("EN_Pop_up_2_PM_Office", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap EN_PopUp_PayMaker_PRO {
            get {
                object obj = ResourceManager.GetObject("EN_PopUp_PayMaker_PRO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap EN_PopUp_PayMaker_SIX {
            get {
                object obj = ResourceManager.GetObject("EN_PopUp_PayMaker_SIX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap FR_Pop_up_1_PM_Home {
            get {
                object obj = ResourceManager.GetObject("FR_Pop_up_1_PM_Home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap FR_Pop_up_2_PM_Office {
            get {
                object obj = ResourceManager.GetObject("FR_Pop_up_2_PM_Office", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap FR_PopUp_PayMaker_PRO {
            get {
                object obj = ResourceManager.GetObject("FR_PopUp_PayMaker_PRO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap FR_PopUp_PayMaker_SIX {
            get {
                object obj = ResourceManager.GetObject("FR_PopUp_PayMaker_SIX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap IT_Pop_up_1_PM_Home {
            get {
                object obj = ResourceManager.GetObject("IT_Pop_up_1_PM_Home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap IT_Pop_up_2_PM_Office {
            get {
                object obj = ResourceManager.GetObject("IT_Pop_up_2_PM_Office", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap IT_PopUp_PayMaker_PRO {
            get {
                object obj = ResourceManager.GetObject("IT_PopUp_PayMaker_PRO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap IT_PopUp_PayMaker_SIX {
            get {
                object obj = ResourceManager.GetObject("IT_PopUp_PayMaker_SIX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PayEye_DE {
            get {
                object obj = ResourceManager.GetObject("PayEye_DE", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PayEye_EN {
            get {
                object obj = ResourceManager.GetObject("PayEye_EN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PayEye_FR {
            get {
                object obj = ResourceManager.GetObject("PayEye_FR", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PayEye_IT {
            get {
                object obj = ResourceManager.GetObject("PayEye_IT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
