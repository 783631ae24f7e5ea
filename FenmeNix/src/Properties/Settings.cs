using System.Configuration;
using System.Drawing;

namespace FenmeNix.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public Settings()
        {
            // Mono's settings provider saves a setting that was only read as empty, so each one is
            // set before saving.
            SettingsSaving += (sender, e) =>
            {
                foreach (SettingsProperty p in Properties)
                    this[p.Name] = this[p.Name];
            };
        }

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string RemoteHost
        {
            get { return (string)this["RemoteHost"]; }
            set { this["RemoteHost"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public decimal lineWidth
        {
            get { return (decimal)this["lineWidth"]; }
            set { this["lineWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Black")]
        public Color penColor
        {
            get { return (Color)this["penColor"]; }
            set { this["penColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("White")]
        public Color bgColor
        {
            get { return (Color)this["bgColor"]; }
            set { this["bgColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AcceptInbound
        {
            get { return (bool)this["AcceptInbound"]; }
            set { this["AcceptInbound"] = value; }
        }
    }
}
