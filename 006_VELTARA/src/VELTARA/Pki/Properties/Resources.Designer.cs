namespace VELTARA.Pki.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Property is internal in generated code.")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VELTARA.Pki.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Property is internal in generated code.")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static byte[] arial
        {
            get
            {
                object obj = ResourceManager.GetObject("arial", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] MyriadPro
        {
            get
            {
                object obj = ResourceManager.GetObject("MyriadPro", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] tahoma
        {
            get
            {
                object obj = ResourceManager.GetObject("tahoma", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] times
        {
            get
            {
                object obj = ResourceManager.GetObject("times", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("BCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BCY_CP_G2
        {
            get
            {
                object obj = ResourceManager.GetObject("BCY_CP_G2", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BCY_DCS_G2
        {
            get
            {
                object obj = ResourceManager.GetObject("BCY_DCS_G2", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BCY_ROOT_G2
        {
            get
            {
                object obj = ResourceManager.GetObject("BCY_ROOT_G2", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BCY_SS_G2
        {
            get
            {
                object obj = ResourceManager.GetObject("BCY_SS_G2", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BKAVCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("BKAVCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BNG_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("BNG_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] BTC_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("BTC_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] CA2_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("CA2_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] CP_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("CP_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] DCS_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("DCS_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] EFYCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("EFYCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] FPTCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("FPTCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static System.Drawing.Bitmap Logo
        {
            get
            {
                object obj = ResourceManager.GetObject("Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] MIC_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("MIC_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static string gscts_dcs_vn
        {
            get
            {
                return ResourceManager.GetString("gscts_dcs_vn", resourceCulture);
            }
        }

        internal static byte[] NCA_ROOT_G2_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("NCA_ROOT_G2_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] NEWTELCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("NEWTELCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] SafeCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("SafeCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] SMARTSIGN_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("SMARTSIGN_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] TRUSTCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("TRUSTCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] VELTARA_ROOTCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("VELTARA_ROOTCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] VIETTELCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("VIETTELCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] VNPTCA_BIN
        {
            get
            {
                object obj = ResourceManager.GetObject("VNPTCA_BIN", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
