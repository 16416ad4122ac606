using System.Configuration;

namespace XenAdmin.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Whether hidden objects (hidden and bond-slave networks, hidden SR types) are shown.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowHiddenVMs
        {
            get { return (bool)this["ShowHiddenVMs"]; }
            set { this["ShowHiddenVMs"] = value; }
        }
    }
}
