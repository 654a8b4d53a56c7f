namespace Utilities.Properties {
    // Le immagini di 004 (Resources.resx accanto a questo file, nome di manifesto "Utilities.Properties.Resources").
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Alarm_Clock_16 {
            get {
                object obj = ResourceManager.GetObject("Alarm_Clock_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Calendar_16 {
            get {
                object obj = ResourceManager.GetObject("Calendar_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Email_24 {
            get {
                object obj = ResourceManager.GetObject("Email_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Error_Warning_16 {
            get {
                object obj = ResourceManager.GetObject("Error_Warning_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Factory_Building_16 {
            get {
                object obj = ResourceManager.GetObject("Factory_Building_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Folder_32 {
            get {
                object obj = ResourceManager.GetObject("Folder_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Folder_Lens_Search_16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Lens_Search_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Transparent_16 {
            get {
                object obj = ResourceManager.GetObject("Transparent_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Tribunale_Government_16 {
            get {
                object obj = ResourceManager.GetObject("Tribunale_Government_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Triangle_Down_12 {
            get {
                object obj = ResourceManager.GetObject("Triangle_Down_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Triangle_Up_12 {
            get {
                object obj = ResourceManager.GetObject("Triangle_Up_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Utente_Avvocato_16 {
            get {
                object obj = ResourceManager.GetObject("Utente_Avvocato_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
