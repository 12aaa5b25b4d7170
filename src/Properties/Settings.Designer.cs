namespace Easy_Disk_Catalog_Maker.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ConnectionString {
            get {
                return ((string)(this["ConnectionString"]));
            }
            set {
                this["ConnectionString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection RecentFiles {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["RecentFiles"]));
            }
            set {
                this["RecentFiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Segoe UI, 9pt")]
        public global::System.Drawing.Font Font {
            get {
                return ((global::System.Drawing.Font)(this["Font"]));
            }
            set {
                this["Font"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>Thumbs.db</string>
  <string>desktop.ini</string>
  <string>$RECYCLE.BIN</string>
  <string>System Volume Information</string>
  <string>*.tmp</string>
</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection ExcludeFromScan {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ExcludeFromScan"]));
            }
            set {
                this["ExcludeFromScan"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".zip;.7z;.rar;.tar")]
        public string Archives {
            get {
                return ((string)(this["Archives"]));
            }
            set {
                this["Archives"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>.jpg</string>
  <string>.jpeg</string>
  <string>.png</string>
  <string>.gif</string>
  <string>.bmp</string>
  <string>.tif</string>
  <string>.tiff</string>
  <string>.avi</string>
  <string>.mp4</string>
  <string>.mkv</string>
  <string>.mov</string>
  <string>.wmv</string>
  <string>.mpg</string>
  <string>.txt</string>
  <string>.nfo</string>
  <string>.log</string>
  <string>.ini</string>
  <string>.xml</string>
  <string>.csv</string>
</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection PreviewFileExtensions {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["PreviewFileExtensions"]));
            }
            set {
                this["PreviewFileExtensions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PreviewsFromSelectedArchives {
            get {
                return ((bool)(this["PreviewsFromSelectedArchives"]));
            }
            set {
                this["PreviewsFromSelectedArchives"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ScanMetadata {
            get {
                return ((bool)(this["ScanMetadata"]));
            }
            set {
                this["ScanMetadata"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MetadataFromSelectedArchives {
            get {
                return ((bool)(this["MetadataFromSelectedArchives"]));
            }
            set {
                this["MetadataFromSelectedArchives"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int ImagePreviewScaling {
            get {
                return ((int)(this["ImagePreviewScaling"]));
            }
            set {
                this["ImagePreviewScaling"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("640x480")]
        public string ImagePreviewMaxSize {
            get {
                return ((string)(this["ImagePreviewMaxSize"]));
            }
            set {
                this["ImagePreviewMaxSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool VideoPreviewCreateGif {
            get {
                return ((bool)(this["VideoPreviewCreateGif"]));
            }
            set {
                this["VideoPreviewCreateGif"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool VideoPreviewCompressSnapshot {
            get {
                return ((bool)(this["VideoPreviewCompressSnapshot"]));
            }
            set {
                this["VideoPreviewCompressSnapshot"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int VideoPreviewFromPercentage {
            get {
                return ((int)(this["VideoPreviewFromPercentage"]));
            }
            set {
                this["VideoPreviewFromPercentage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int VideoPreviewGifLength {
            get {
                return ((int)(this["VideoPreviewGifLength"]));
            }
            set {
                this["VideoPreviewGifLength"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("320")]
        public int VideoPreviewGifResolution {
            get {
                return ((int)(this["VideoPreviewGifResolution"]));
            }
            set {
                this["VideoPreviewGifResolution"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool VideoPreviewGifFromDifferentParts {
            get {
                return ((bool)(this["VideoPreviewGifFromDifferentParts"]));
            }
            set {
                this["VideoPreviewGifFromDifferentParts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int VideoPreviewGifNumberOfParts {
            get {
                return ((int)(this["VideoPreviewGifNumberOfParts"]));
            }
            set {
                this["VideoPreviewGifNumberOfParts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FoldersIconLarge {
            get {
                return ((bool)(this["FoldersIconLarge"]));
            }
            set {
                this["FoldersIconLarge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CategoriesIconLarge {
            get {
                return ((bool)(this["CategoriesIconLarge"]));
            }
            set {
                this["CategoriesIconLarge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LocationsIconLarge {
            get {
                return ((bool)(this["LocationsIconLarge"]));
            }
            set {
                this["LocationsIconLarge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ContactsIconLarge {
            get {
                return ((bool)(this["ContactsIconLarge"]));
            }
            set {
                this["ContactsIconLarge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowUpdateNotifications {
            get {
                return ((bool)(this["ShowUpdateNotifications"]));
            }
            set {
                this["ShowUpdateNotifications"] = value;
            }
        }
    }
}
