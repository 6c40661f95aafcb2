using System;

namespace DatabaseService
{
    /// <summary>
    /// One row of the Settings table and one entry of ConfigurationService.SettingItems. The code
    /// matches settings by Name, not by Id, so the table may hold one name twice.
    /// </summary>
    public class Setting
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool LocalOnly { get; set; }
        public DateTime LastModified { get; set; }
    }
}
