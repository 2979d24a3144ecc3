namespace CalvaFen.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Settings class
    /// </summary>
    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.6.0.0")]
    internal sealed partial class Settings : ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Gets the default instance
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Marks every setting as set before it is saved, so that Mono writes a setting still at
        /// its default as its value rather than empty
        /// </summary>
        protected override void OnSettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.OnSettingsSaving(sender, e);
        }

        /// <summary>
        /// Gets or sets the last opened file path
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string FilePath
        {
            get
            {
                return ((string)(this["FilePath"]));
            }
            set
            {
                this["FilePath"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the highlight colour
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Yellow")]
        public Color TextColour
        {
            get
            {
                return ((Color)(this["TextColour"]));
            }
            set
            {
                this["TextColour"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the last selected volume
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("100")]
        public int FileVolume
        {
            get
            {
                return ((int)(this["FileVolume"]));
            }
            set
            {
                this["FileVolume"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the last accessed document page number
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int FilePage
        {
            get
            {
                return ((int)(this["FilePage"]));
            }
            set
            {
                this["FilePage"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the last form location
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0, 0")]
        public Point FormLocation
        {
            get
            {
                return ((Point)(this["FormLocation"]));
            }
            set
            {
                this["FormLocation"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the last form size
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("700, 600")]
        public Size FormSize
        {
            get
            {
                return ((Size)(this["FormSize"]));
            }
            set
            {
                this["FormSize"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an upgrade is required
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get
            {
                return ((bool)(this["UpgradeRequired"]));
            }
            set
            {
                this["UpgradeRequired"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the zoom combo box index
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ZoomIndex
        {
            get
            {
                return ((int)(this["ZoomIndex"]));
            }
            set
            {
                this["ZoomIndex"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertical scroll location
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int VerticalScrollIndex
        {
            get
            {
                return ((int)(this["VerticalScrollIndex"]));
            }
            set
            {
                this["VerticalScrollIndex"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal scroll location
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int HorizontalScrollIndex
        {
            get
            {
                return ((int)(this["HorizontalScrollIndex"]));
            }
            set
            {
                this["HorizontalScrollIndex"] = value;
            }
        }
    }
}
