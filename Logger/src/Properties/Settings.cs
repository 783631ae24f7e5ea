using System.Configuration;

namespace logger.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int LogLevel
        {
            get { return (int)this["LogLevel"]; }
            set { this["LogLevel"] = value; }
        }
    }
}
