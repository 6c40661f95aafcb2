using DatabaseService;
using System;
using System.Collections.Generic;

namespace ConfigurationService {
    /// <summary>
    /// Contract for loading, saving, reading and changing kiosk settings kept in a file or
    /// database.
    /// </summary>
    public interface iConfigurationService {
        event EventHandler SettingsUpdated;

        List<Setting> SettingItems { get; }

        void LoadFromDB();
        void LoadFromFile(string filename);

        void SaveToFile();
        void SaveToDB(bool settingsUpdatedEvent = true);
        void SaveToDB(string settingName, string newValue, bool localOnly = false, bool settingsUpdatedEvent = true);

        /// <summary>
        /// A call with only a name binds here, not to the typed overloads. C# prefers the overload
        /// that needs no omitted optional arguments.
        /// </summary>
        string GetValue(string name);
        bool GetValue(string name, bool defaultValue = false);
        int GetValue(string name, int defaultValue = 0);
        decimal GetValue(string name, decimal defaultValue = 0);
        /// <summary>
        /// Without a default, a missing value yields the enum's zero member.
        /// </summary>
        TEnum GetValue<TEnum>(string name, TEnum defaultValue = default(TEnum));
        void SetValue(string name, string newValue);
        void SetValue(string name, bool newValue);
        void SetValue(string name, int newValue);
        void SetValue(string name, decimal newValue);
        void SetValue<TEnum>(string name, TEnum newValue);
    }
}
