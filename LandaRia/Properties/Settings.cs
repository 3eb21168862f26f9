/*
 * Exposes eight user-scoped string settings, one placement string per dialog or window, each read
 * and written through the ApplicationSettingsBase indexer under a key equal to its property name.
 * Callers reach one shared instance through Default. A property whose key string differs from its
 * name would read and write a different stored value.
 */
using System.Configuration;

namespace LandaRia.Properties
{
    /// <summary>
    /// User settings of the program: the placement string of each dialog (see WindowPlacement),
    /// kept per user and written by Save().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that its members take a lock when they are used from
        /// several threads. The static initializer runs once, so Default hands out this same object
        /// every time.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// UserScopedSetting makes the value writable at run time, unlike application-scoped
        /// settings. All eight properties below carry the same pair of attributes.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string choiceDialogWindowPlacement
        {
            // The cast requires the stored value to be a string. The indexer finds the setting by
            // this exact key.
            get { return (string)this["choiceDialogWindowPlacement"]; }
            set { this["choiceDialogWindowPlacement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string choiceDialogInitWindowPlacement
        {
            get { return (string)this["choiceDialogInitWindowPlacement"]; }
            set { this["choiceDialogInitWindowPlacement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string errorDialogWindowPlacement
        {
            get { return (string)this["errorDialogWindowPlacement"]; }
            set { this["errorDialogWindowPlacement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string graphWindowPlacement
        {
            get { return (string)this["graphWindowPlacement"]; }
            set { this["graphWindowPlacement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string helpWindowPlacement
        {
            get { return (string)this["helpWindowPlacement"]; }
            set { this["helpWindowPlacement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string resetDialogWindowPlacement
        {
            get { return (string)this["resetDialogWindowPlacement"]; }
            set { this["resetDialogWindowPlacement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string settingsWindowPlacement
        {
            get { return (string)this["settingsWindowPlacement"]; }
            set { this["settingsWindowPlacement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string XAudioErrorMsgWindowPlacement
        {
            get { return (string)this["XAudioErrorMsgWindowPlacement"]; }
            set { this["XAudioErrorMsgWindowPlacement"] = value; }
        }
    }
}
