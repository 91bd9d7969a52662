/*
 * Stores one byte per ConfigkeyInfo in the program's appSettings and reads it back. Each call
 * opens the config file afresh, so a GetAppConfig call sees what an earlier UpdateAppConfig saved
 * in the same run. GetAppConfig takes its key as an argument, while UpdateAppConfig writes under
 * the Key field.
 */
using System;
using System.Configuration;

namespace evmeTo
{
    /// <summary>
    /// Keeps one byte for each ConfigkeyInfo in the appSettings of the program's own configuration
    /// file (evmeTo.exe.config). A value never saved reads as 0.
    /// </summary>
    public class AppConfig
    {
        public ConfigkeyInfo Key;

        public AppConfig(ConfigkeyInfo key)
        {
            Key = key;
        }

        private static Configuration OpenConfig()
        {
            return ConfigurationManager.OpenExeConfiguration(typeof(AppConfig).Assembly.Location);
        }

        private static string KeyName(ConfigkeyInfo key)
        {
            // Keys that differ in any of the three fields get separate entries.
            return key.DeviceId + "_" + key.RfId + "_" + key.Type;
        }

        public byte GetAppConfig(ConfigkeyInfo key)
        {
            KeyValueConfigurationElement item = OpenConfig().AppSettings.Settings[KeyName(key)];
            byte value;
            if ((item == null) || !byte.TryParse(item.Value, out value))
            {
                return 0;
            }
            return value;
        }

        public void UpdateAppConfig(byte value)
        {
            Configuration config = OpenConfig();
            string name = KeyName(Key);
            // Remove comes first because Add on a name that already exists appends the new value
            // after a comma. byte.TryParse would then fail on the combined text, and the read
            // would give 0.
            config.AppSettings.Settings.Remove(name);
            config.AppSettings.Settings.Add(name, value.ToString());
            config.Save(ConfigurationSaveMode.Modified);
        }
    }
}
