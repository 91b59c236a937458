namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.RealTimeTesting.RealTimeTestManager.GUI.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static global::System.Drawing.Bitmap ABOUT_ICON {
            get {
                object obj = ResourceManager.GetObject("ABOUT_ICON", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DISCLAIMER_ICON {
            get {
                object obj = ResourceManager.GetObject("DISCLAIMER_ICON", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DLG_UNZIP_DEMOS {
            get {
                return ResourceManager.GetString("DLG_UNZIP_DEMOS", resourceCulture);
            }
        }
        
        internal static string DLG_UNZIP_DEMOS_2 {
            get {
                return ResourceManager.GetString("DLG_UNZIP_DEMOS_2", resourceCulture);
            }
        }
        
        internal static string DLG_UNZIP_DEMOS_3 {
            get {
                return ResourceManager.GetString("DLG_UNZIP_DEMOS_3", resourceCulture);
            }
        }
        
        internal static string ERR_EXTRACTING_DEMOS {
            get {
                return ResourceManager.GetString("ERR_EXTRACTING_DEMOS", resourceCulture);
            }
        }
        
        internal static string ERR_LOAD_RTTM {
            get {
                return ResourceManager.GetString("ERR_LOAD_RTTM", resourceCulture);
            }
        }
        
        internal static string ERR_LOAD_USER_LAYOUT {
            get {
                return ResourceManager.GetString("ERR_LOAD_USER_LAYOUT", resourceCulture);
            }
        }
        
        internal static string ERR_NO_FILE_SELECTED {
            get {
                return ResourceManager.GetString("ERR_NO_FILE_SELECTED", resourceCulture);
            }
        }
        
        internal static string ERR_PLATFORM_NAV_NOT_LOADED {
            get {
                return ResourceManager.GetString("ERR_PLATFORM_NAV_NOT_LOADED", resourceCulture);
            }
        }
        
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        internal static string FILE_EXT_ZIP {
            get {
                return ResourceManager.GetString("FILE_EXT_ZIP", resourceCulture);
            }
        }
        
        internal static string HELP_FILE_HELP {
            get {
                return ResourceManager.GetString("HELP_FILE_HELP", resourceCulture);
            }
        }
        
        internal static string HELP_FILE_NEW_FEATURES {
            get {
                return ResourceManager.GetString("HELP_FILE_NEW_FEATURES", resourceCulture);
            }
        }
        
        internal static string HELP_FILE_RTT {
            get {
                return ResourceManager.GetString("HELP_FILE_RTT", resourceCulture);
            }
        }
        
        internal static string HELP_ID_NEW_FEATURES_START_PAGE {
            get {
                return ResourceManager.GetString("HELP_ID_NEW_FEATURES_START_PAGE", resourceCulture);
            }
        }
        
        internal static string IMPLEMENTATION_GUID_DEBUG_X64 {
            get {
                return ResourceManager.GetString("IMPLEMENTATION_GUID_DEBUG_X64", resourceCulture);
            }
        }
        
        internal static string IMPLEMENTATION_GUID_RELEASE_X64 {
            get {
                return ResourceManager.GetString("IMPLEMENTATION_GUID_RELEASE_X64", resourceCulture);
            }
        }
        
        internal static string INFO_EXTRACTING_DEMOS_COMPLETED {
            get {
                return ResourceManager.GetString("INFO_EXTRACTING_DEMOS_COMPLETED", resourceCulture);
            }
        }
        
        internal static string INFO_GENERAL_PROPERTIES {
            get {
                return ResourceManager.GetString("INFO_GENERAL_PROPERTIES", resourceCulture);
            }
        }
        
        internal static string INFO_LOG_VIEW {
            get {
                return ResourceManager.GetString("INFO_LOG_VIEW", resourceCulture);
            }
        }
        
        internal static string INFO_LOG_VIEW_LOADED {
            get {
                return ResourceManager.GetString("INFO_LOG_VIEW_LOADED", resourceCulture);
            }
        }
        
        internal static string INFO_PLATFORM_NAV {
            get {
                return ResourceManager.GetString("INFO_PLATFORM_NAV", resourceCulture);
            }
        }
        
        internal static string INFO_PLATFORM_NAV_LOADED {
            get {
                return ResourceManager.GetString("INFO_PLATFORM_NAV_LOADED", resourceCulture);
            }
        }
        
        internal static string INFO_SEARCH_PLATFORMS {
            get {
                return ResourceManager.GetString("INFO_SEARCH_PLATFORMS", resourceCulture);
            }
        }
        
        internal static string INFO_SEQ_LIST {
            get {
                return ResourceManager.GetString("INFO_SEQ_LIST", resourceCulture);
            }
        }
        
        internal static string INFO_SEQ_LIST_LOADED {
            get {
                return ResourceManager.GetString("INFO_SEQ_LIST_LOADED", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap LOG_ICON {
            get {
                object obj = ResourceManager.GetObject("LOG_ICON", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MANAGE_PLATFORMS_ICON {
            get {
                object obj = ResourceManager.GetObject("MANAGE_PLATFORMS_ICON", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PLATFORM_ICON {
            get {
                object obj = ResourceManager.GetObject("PLATFORM_ICON", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PROGRESS_CONNECT {
            get {
                return ResourceManager.GetString("PROGRESS_CONNECT", resourceCulture);
            }
        }
        
        internal static string PROGRESS_CREATING_SEQ {
            get {
                return ResourceManager.GetString("PROGRESS_CREATING_SEQ", resourceCulture);
            }
        }
        
        internal static string PROGRESS_EXTRACTING_DEMOS {
            get {
                return ResourceManager.GetString("PROGRESS_EXTRACTING_DEMOS", resourceCulture);
            }
        }
        
        internal static string PROGRESS_PLEASE_WAIT {
            get {
                return ResourceManager.GetString("PROGRESS_PLEASE_WAIT", resourceCulture);
            }
        }
        
        internal static string RealTimeTesting_Disclaimer {
            get {
                return ResourceManager.GetString("RealTimeTesting_Disclaimer", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap REFRESH_PLATFORMS_ICON {
            get {
                object obj = ResourceManager.GetObject("REFRESH_PLATFORMS_ICON", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap REGISTER_PLATFORM_ICON {
            get {
                object obj = ResourceManager.GetObject("REGISTER_PLATFORM_ICON", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon RTT_MANAGER_ICON {
            get {
                object obj = ResourceManager.GetObject("RTT_MANAGER_ICON", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string RTTM_LONG_NAME {
            get {
                return ResourceManager.GetString("RTTM_LONG_NAME", resourceCulture);
            }
        }
        
        internal static string RTTM_SHORT_NAME {
            get {
                return ResourceManager.GetString("RTTM_SHORT_NAME", resourceCulture);
            }
        }
        
        internal static string SPLASH_COPYRIGHT {
            get {
                return ResourceManager.GetString("SPLASH_COPYRIGHT", resourceCulture);
            }
        }
        
        internal static string SPLASH_VERSION {
            get {
                return ResourceManager.GetString("SPLASH_VERSION", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap SPLASHSCREEN_IMAGE {
            get {
                object obj = ResourceManager.GetObject("SPLASHSCREEN_IMAGE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SPLASHSCREEN_LOADING {
            get {
                object obj = ResourceManager.GetObject("SPLASHSCREEN_LOADING", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string VERSION {
            get {
                return ResourceManager.GetString("VERSION", resourceCulture);
            }
        }
    }
}
