namespace RalteVik.Properties {
    
    /// <summary>
    /// The program's images, file-dialog filters and the Reader and Writer XML.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RalteVik.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap About_us {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("About_us", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap About_us_old_version {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("About_us_old_version", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap About_us_updated_version {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("About_us_updated_version", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap AlertMessageInformation {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("AlertMessageInformation", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Blank_image {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Blank_image", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Complete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Complete", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Main_Image {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Main_Image", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Message_backgroundimage {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Message_backgroundimage", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Processing_bar {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Processing_bar", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Select_Files {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Select_Files", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Select_Folder {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Select_Folder", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Stop_process {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Stop_process", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap back3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("back3", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap completed {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("completed", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap failed {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("failed", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap file {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("file", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap folder {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap help_content {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("help_content", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap inprogress {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("inprogress", resourceCulture)));
            }
        }

        internal static string DBX_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("DBX_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string DBX_Reader_Filters {
            get {
                return ResourceManager.GetString("DBX_Reader_Filters", resourceCulture);
            }
        }

        internal static string DXL_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("DXL_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string DXL_Reader_Filters {
            get {
                return ResourceManager.GetString("DXL_Reader_Filters", resourceCulture);
            }
        }

        internal static string EDB_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("EDB_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string EDB_Reader_Filters {
            get {
                return ResourceManager.GetString("EDB_Reader_Filters", resourceCulture);
            }
        }

        internal static string EML_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("EML_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string EML_Reader_Filters {
            get {
                return ResourceManager.GetString("EML_Reader_Filters", resourceCulture);
            }
        }

        internal static string MBOX_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("MBOX_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string MBOX_Reader_Filters {
            get {
                return ResourceManager.GetString("MBOX_Reader_Filters", resourceCulture);
            }
        }

        internal static string MSG_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("MSG_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string MSG_Reader_Filters {
            get {
                return ResourceManager.GetString("MSG_Reader_Filters", resourceCulture);
            }
        }

        internal static string NSF_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("NSF_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string NSF_Reader_Filters {
            get {
                return ResourceManager.GetString("NSF_Reader_Filters", resourceCulture);
            }
        }

        internal static string OST_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("OST_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string OST_Reader_Filters {
            get {
                return ResourceManager.GetString("OST_Reader_Filters", resourceCulture);
            }
        }

        internal static string PFC_Reader_Filter_Name {
            get {
                return ResourceManager.GetString("PFC_Reader_Filter_Name", resourceCulture);
            }
        }

        internal static string PFC_Reader_Filters {
            get {
                return ResourceManager.GetString("PFC_Reader_Filters", resourceCulture);
            }
        }

        internal static string PSTWriter_Filter_Name {
            get {
                return ResourceManager.GetString("PSTWriter_Filter_Name", resourceCulture);
            }
        }

        internal static string PSTWriter_Filters {
            get {
                return ResourceManager.GetString("PSTWriter_Filters", resourceCulture);
            }
        }

        internal static string Reader {
            get {
                return ResourceManager.GetString("Reader", resourceCulture);
            }
        }

        internal static string Writer {
            get {
                return ResourceManager.GetString("Writer", resourceCulture);
            }
        }
    }
}
