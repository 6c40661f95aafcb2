/*
 * Keeps an in-memory list of named string settings and moves it between an Entity Framework table,
 * an XML file read through ConfigurationFile, and callers that read or write values as text, bool,
 * int, decimal or enum. LoadFromFile only inserts file entries that the table lacks, and file
 * values reach SettingItems only through a later LoadFromDB. The SetValue overloads change
 * SettingItems alone, so SaveToDB() must follow to persist the change and raise SettingsUpdated.
 * SaveToDB(name, value) writes memory and table in one call. Every public method catches its own
 * exceptions and logs them through the shared NLog logger, so callers never see a throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using DatabaseService;
using System.IO;
using NLog;

namespace ConfigurationService
{
    /// <summary>
    /// Setting names act as keys. Every lookup uses ordinal, case-sensitive string equality and
    /// takes the first match, so "Theme" and "theme" are separate entries. If SettingItems ever
    /// holds two entries with one name, only the first is read or updated.
    /// </summary>
    public class ConfigurationService : iConfigurationService
    {
        #region Constructors
        /// <summary>
        /// The instance starts with one entry, the Name setting holding defaultName, so
        /// GetValue(SettingNames.NAME) has an answer before any load. A later LoadFromDB replaces
        /// its Value if the table has a Name row, but keeps LocalOnly true and the original
        /// LastModified.
        /// </summary>
        public ConfigurationService(string defaultName)
        {
            // The list exists before anything else runs, so loads, saves and lookups can iterate
            // it without a null check.
            SettingItems = new List<Setting>();

            // When SaveToDB() later finds no Name row in the table, this same object is inserted,
            // so the row gets defaultName, LocalOnly true and this timestamp.
            SettingItems.Add(new Setting{ Name = SettingNames.NAME, Value=defaultName, LastModified=DateTime.Now, LocalOnly=true });

        }
        #endregion

        // List of Setting items
        public List<Setting> SettingItems { get; set; }

        // Event that is thrown whenever a setting item is updated
        public event EventHandler SettingsUpdated;

        // Random Object for Random Sleep Times
        private Random random;

        #region LoadFromDB & SaveToFile
        // Reads the settings from the database and loads them into the list of Settings
        public void LoadFromDB()
        {
            // A failure such as an unreachable database is logged and leaves SettingItems partly
            // merged: rows handled before the failing point stay applied.
            try
            {
                // A fresh context per call, disposed at the end, so Setting objects taken from it
                // are no longer tracked by any context afterwards.
                using (var db = new EfDbContext())
                {
                    // ToList pulls the whole table in one query, so the loop below works on memory
                    // and holds no open reader.
                    var list = db.Settings.ToList();
                    // For a name already in memory only Value is overwritten; in-memory
                    // LastModified and LocalOnly stay as they were, and names that exist only in
                    // memory are kept. The result is a merge in which the database wins on values.
                    // Example: memory Theme=Dark, table Theme=Light and Volume=5 gives memory
                    // Theme=Light plus a new Volume=5 entry.
                    foreach (var setting in list)
                    {
                        // Exact, case-sensitive name match against the current list, first hit
                        // only.
                        var settingItem = SettingItems.Where(x => x.Name == setting.Name).FirstOrDefault();
                        // if this database setting does NOT currently exists in the configuration, then add it to the configuration
                        if (settingItem == null)
                        {
                            // The row object itself goes into the list, not a copy, so its
                            // LastModified and LocalOnly come from the table. After the using
                            // block it is detached, and SaveToDB() later finds its row again only
                            // by name.
                            SettingItems.Add(setting);
                        }
                        else
                        {
                            // Update configuration
                            if (settingItem.Value != setting.Value)
                                settingItem.Value = setting.Value;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Logged at Error with no rethrow, so a caller cannot tell a failed load from an
                // empty table.
                logger.Error(ex, "An exception was thrown while attempting to load a configuration from the database");
            }
        }

        /// <summary>
        /// Seeds the database from an XML file. Each Setting element whose name has no row yet is
        /// inserted with its Name, LocalOnly and Value, while names already in the table keep their
        /// stored value, so the file never overwrites. SettingItems is not touched here.
        /// </summary>
        public void LoadFromFile(string filename)
        {
            try
            {
                // This check makes a missing file a silent no-op with nothing logged. A file that
                // exists but cannot be opened or parsed throws inside the try and is logged below.
                if (File.Exists(filename))
                {
                    using (var db = new EfDbContext())
                    {
                        // The table snapshot is taken once, before the file is read, and the
                        // inserts below are not added to it. If the file lists one name twice,
                        // both entries pass the check and both are queued for insert.
                        var currentSettings = db.Settings.ToList();

                        // Open file and deserialize 
                        var serializer = new XmlSerializer(typeof(ConfigurationFile));
                        // Comments in the file are dropped by the reader before the serializer
                        // sees them, so the file may carry XML comments beside its Setting
                        // elements.
                        var settings = new XmlReaderSettings
                        {
                            IgnoreComments = true
                        };

                        // A relative filename resolves against the process working directory. The
                        // reader is disposed before SaveChanges runs, so the file is closed while
                        // the database is written.
                        using (XmlReader reader = XmlReader.Create(@filename, settings))
                        {
                            // Each Setting element under the root becomes one
                            // ConfigurationFileSetting in config.Items. A document whose root does
                            // not match ConfigurationFile makes Deserialize throw
                            // InvalidOperationException, which the catch logs, and nothing is
                            // saved.
                            var config = (ConfigurationFile)serializer.Deserialize(reader);
                            foreach(var setting in config.Items.ToList())
                            {
                                // The comparison runs in memory and is case-sensitive. A file
                                // entry "theme" does not match a row "Theme" and is inserted as a
                                // separate name.
                                var match = currentSettings.Where(x => x.Name == setting.Name).FirstOrDefault();
                                if (match==null)
                                {
                                    // LastModified is not set, so the new row keeps whatever
                                    // Setting gives it initially. SaveToDB(name, value), by
                                    // contrast, stamps DateTime.Now.
                                    db.Settings.Add(new Setting
                                    {
                                        Name=setting.Name,
                                        LocalOnly=setting.LocalOnly,
                                        Value=setting.Value
                                    });
                                }
                            }
                        }

                        // All queued inserts go out in one SaveChanges call, which Entity
                        // Framework runs as one transaction, so either every new row is written or
                        // none is.
                        db.SaveChanges();
                    }
                }
            }

            catch (Exception ex)
            {
                // The message carries the file name, so the log shows which file failed.
                logger.Error(ex , "An unhandled exception has occurred while attempting to Load " + filename + " file");
            }
        }

        // Saves the current list of settings
        public void SaveToFile()
        {
            // Writes every in-memory setting, including LocalOnly ones and the seeded Name entry,
            // to an XML file. Only SettingItems is read: the database is not touched and
            // SettingsUpdated is not raised.
            try
            {
                // First create serializer object and configuration classes
                var serializer = new XmlSerializer(typeof(ConfigurationFile));
                // The root object whose Items array becomes the Setting elements of the written
                // document.
                var config = new ConfigurationFile();
                // Items is a fixed-size array, so entries are gathered in a list first and turned
                // into an array after the loop.
                var setting = new List<ConfigurationFileSetting>();

                // Next converts list of internal items into a list for
                // serialization
                foreach (var item in SettingItems)
                {
                    // Only Name, LocalOnly and Value are copied, because LastModified has no place
                    // in the file format. A save followed by LoadFromFile therefore loses
                    // timestamps.
                    setting.Add(new ConfigurationFileSetting
                    {
                        Name = item.Name,
                        LocalOnly = item.LocalOnly,
                        Value = item.Value
                    });
                    var name = item.Name.ToUpper().Replace('.', '_');
                }

                // Add internal item list to configuration item list, then open
                // file and serialize

                config.Items = setting.ToArray();
                // The path is fixed and relative, so the file lands in the process working
                // directory whatever file LoadFromFile read. Passing "Configuration.xml" to
                // LoadFromFile from the same directory reads this output back.
                string path = "Configuration.xml";
                var settings = new XmlWriterSettings();
                settings.Indent = true;
                // XmlWriter.Create with a path creates the file or overwrites an existing one.
                // Indent puts each Setting element on its own line.
                using (XmlWriter writer = XmlWriter.Create(path, settings))
                {
                    // Disposing the writer at the end of the using block flushes the buffered
                    // output; the document is complete on disk only after that.
                    serializer.Serialize(writer, config);
                }
            }

            catch(Exception ex)
            {
                // Logged without rethrow; the caller is not told whether the file was written.
                logger.Error(ex, "An unhandled exception has occurred while attempting to save Kiosk Configuration to file");
            }
        }

        /// <summary>
        /// Pushes the whole in-memory list to the database. Names without a row are inserted, rows
        /// whose Value differs are updated, and rows whose names are absent from memory are left
        /// alone, so nothing is deleted. Passing false for settingsUpdatedEvent saves without
        /// notifying listeners.
        /// </summary>
        public void SaveToDB(bool settingsUpdatedEvent = true)
        {
            try
            {
                // One flag for the whole loop, so five changed values still raise a single
                // SettingsUpdated.
                bool settingsUpdated = false;

                using (var db = new EfDbContext())
                {
                    // The whole table is loaded once, so the per-setting lookups below cost no
                    // further queries.
                    var list = db.Settings.ToList();

                    foreach (var setting in SettingItems)
                    {
                        // Exact, case-sensitive match by name against the loaded rows.
                        var configSetting = list.Where(x => x.Name == setting.Name).FirstOrDefault();
                        if (configSetting == null)
                        {
                            // An insert counts as a change, so the first save of a fresh instance
                            // notifies listeners even if no value was edited.
                            settingsUpdated = true;
                            // The in-memory object itself is attached and inserted, so after this
                            // call SettingItems holds an object that belonged to a now-disposed
                            // context.
                            db.Settings.Add(setting);
                        }
                        else 
                        {
                            if (configSetting.Value != setting.Value)
                            {
                                settingsUpdated = true;
                                // Only Value is copied to the row. LastModified and LocalOnly in
                                // the table are not changed here, so a LocalOnly change made in
                                // memory does not reach an existing row.
                                configSetting.Value = setting.Value;
                            }
                        }
                    }

                    // Changes are written before the event, so handlers that reread the database
                    // see the new values. If SaveChanges throws, control jumps to the catch and no
                    // event is raised.
                    db.SaveChanges();
                    // Both conditions must hold. Example: settingsUpdatedEvent is true but every
                    // value already matched, so settingsUpdated stays false and nothing fires.
                    if (settingsUpdatedEvent && settingsUpdated)
                    {
                        // The null-conditional call skips the event when no handler is subscribed.
                        // Handlers run synchronously on the caller's thread inside the using
                        // block, and an exception thrown by a handler lands in the catch below and
                        // is logged as a save failure.
                        this.SettingsUpdated?.Invoke(this, new EventArgs());
                    }
                }
            }

            catch (Exception ex)
            {
                // Logged without rethrow; a failed save leaves memory as it was and listeners
                // uninformed.
                logger.Error(ex, "An exception was thrown while attempting to save the settings to DB");
            }
        }
        // Saves a single setting to the list of settings and to the database
        public void SaveToDB(string settingName, string newValue, bool localOnly = false, bool settingsUpdatedEvent = true)
        {
            // Updates one setting in SettingItems and in the table in a single call, creating the
            // entry in either place if it is missing. localOnly applies only when an entry is
            // created and is ignored for an existing one. The event fires when either side
            // changed, so a name already holding newValue in memory but not in the table still
            // notifies listeners.
            try
            {
                // One flag covers both the memory and the database side.
                bool settingsUpdated = false;

                using (var db = new EfDbContext())
                {
                    // One timestamp serves both copies, so memory and table agree on LastModified
                    // for this change.
                    var lastModified = DateTime.Now;
                    // Entity Framework turns this into a single-row query, so string equality
                    // follows the database collation. The in-memory lookup on the next line is
                    // always case-sensitive, so the two can disagree on names differing only in
                    // case.
                    var setting = db.Settings.Where(x => x.Name == settingName).FirstOrDefault();
                    var configSetting = SettingItems.Where(x => x.Name == settingName).FirstOrDefault();

                    if (configSetting == null)
                    {
                        settingsUpdated = true;
                        // Memory gets its own Setting object, separate from the one added to the
                        // table below, so later edits to one do not reach the other.
                        SettingItems.Add(new Setting
                        {
                            Name = settingName,
                            Value = newValue,
                            LocalOnly = localOnly,
                            LastModified = lastModified,
                        });
                    }
                    else
                    {
                        // The timestamp and flag change only when the value really differs.
                        // Writing the same value again leaves LastModified alone and, if the row
                        // also matches, raises no event.
                        if (configSetting.Value != newValue)
                        {
                        settingsUpdated = true;
                        configSetting.Value = newValue;
                        configSetting.LastModified = lastModified;
                        }
                    }

                    if (setting == null)
                    {
                        // A missing row is inserted even when the in-memory value was already
                        // equal, so memory and table end up holding the same value.
                        settingsUpdated = true;
                        db.Settings.Add(new Setting
                        {
                            Name = settingName,
                            Value = newValue,
                            LocalOnly = localOnly,
                            LastModified = lastModified,
                        });
                    }
                    else
                    {
                        // Same rule as for memory: the row changes, and its LastModified moves,
                        // only for a differing value.
                        if (setting.Value != newValue)
                        {
                            settingsUpdated = true;
                            setting.Value = newValue;
                            setting.LastModified = lastModified;
                        }
                    }

                    // Memory has already been changed by this point, so if SaveChanges throws,
                    // SettingItems keeps newValue while the table keeps the old value, and the
                    // failure is only logged.
                    db.SaveChanges();
                    if (settingsUpdatedEvent && settingsUpdated)
                    {
                        // Raised after the write, on the caller's thread; a handler exception is
                        // caught and logged below like a save failure.
                        this.SettingsUpdated?.Invoke(this, new EventArgs());
                    }
                }

            }

            catch (Exception ex)
            {
                // The message names both the setting and the value, so the log shows exactly which
                // write failed.
                logger.Error(ex, "An exception was thrown while attempting to save the setting " + settingName + "=" + newValue + " to DB");
            }
        }

        
        #endregion

        #region Get & Set Methods for Configuration

        /// <summary>
        /// Static and shared by every instance. GetCurrentClassLogger names it after this class, so
        /// NLog rules can filter its output by class name.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns settings value based on name provided. Given a string search
        /// value, it searches the settings list and returns the corresponding
        /// value. If not found, then it returns null.
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <returns></returns>
        public string GetValue(string name)
        {
            // string.Empty is returned only if the lookup throws, for example when SettingItems
            // has been set to null. Otherwise the assignment below yields the stored Value, or
            // null for a missing name. The typed getters treat empty and null alike.
            string value = string.Empty;
            try
            {
                // Search for setting item based on name. If found, returns value,
                // otherwise returns null

                var setting = SettingItems.Where(x => x.Name == name).FirstOrDefault();
                // Example: with no Theme entry, GetValue("Theme") gives null; with Theme stored as
                // "", it gives "".
                value = setting?.Value;
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to return the setting for " + name);
            }
            return value;
        }

        /// <summary>
        /// Returns bool value from setting item (converts string value to a
        /// bool) based on setting item name provided
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <returns></returns>
        public bool GetValue(string name, bool defaultValue = false)
        {
            bool value = false;

            try
            {
                // Gets string value from setting item (based on name) then
                // converts to bool. If value is not a bool, entry is written
                // in log and the default value is returned

                var settingValue = GetValue(name);
                // GetValue(name) above binds to the string overload, because C# prefers the
                // candidate that needs no default arguments, so the typed overloads never call
                // themselves. A missing and an empty value both take this branch and get
                // defaultValue with a Warn entry.
                if (string.IsNullOrEmpty(settingValue))
                {
                    logger.Warn(string.Format("{0} was NULL - using default value of {1}", name, defaultValue));
                    value = defaultValue;
                }
                else if (settingValue.ToUpper() == "TRUE")
                {
                    // The text is upper-cased before comparing, so "true", "True" and "TRUE" all
                    // give true, and the "True"/"False" written by SetValue(bool) reads back. "1",
                    // "yes" or " true" with a space fall to the else branch.
                    value = true;
                }
                else if (settingValue.ToUpper() == "FALSE")
                {
                    value = false;
                }
                else
                {
                    // Unrecognized text is logged at Error level while a missing value gets only
                    // Warn, so a mistyped value stands out in the log.
                    logger.Error(String.Format("{0} value: {1} not recognized - using default value of {2}", name, settingValue, defaultValue));
                    value = defaultValue;
                }
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to return the setting for " + name);
            }
            return value;
        }

        /// <summary>
        /// Returns int value from setting item (converts string value o int)
        /// based on setting item name provided
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <returns></returns>
        public int GetValue(string name, int defaultValue = 0)
        {
            int value = 0;

            try
            {
                // Gets string value from setting item (based on name) then
                // converts to int. If value is not an int, entry is written
                // in log and the default value is returned

                var settingValue = GetValue(name);
                // Example traces: "42" gives 42. Missing or "" gives defaultValue with a Warn
                // entry. "4.5" or "2147483648" fails TryParse, as not an integer or beyond Int32
                // range, and gives defaultValue with an Error entry. TryParse uses the current
                // culture and accepts surrounding whitespace and a leading sign.
                if (string.IsNullOrEmpty(settingValue))
                {
                    logger.Warn(String.Format("{0} was NULL - using default value of {1}", name, defaultValue));
                    value = defaultValue;
                }
                else if (!Int32.TryParse(settingValue, out value))
                {
                    logger.Error(String.Format("{0} value: {1} not recognized - using default value of {2}", name, settingValue, defaultValue));
                    // TryParse has already set value to 0 on failure, so this assignment is what
                    // gives the caller its default instead of zero.
                    value = defaultValue;
                }
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to return the setting for " + name);
            }
            return value;
        }

        /// <summary>
        /// Returns decimal value from setting item (converts string value o
        /// decimal) based on setting item name provided
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <returns></returns>
        public decimal GetValue(string name, decimal defaultValue = 0)
        {
            decimal value = 0;

            try
            {
                // Gets string value from setting item (based on name) then
                // converts to decimal. If value is not an decimal, entry is
                // written in log and the default value is returned

                var settingValue = GetValue(name);
                // Parsing follows the current culture, as does the ToString in SetValue(decimal),
                // so a value written and read under the same culture round-trips. Text written
                // under another culture's separators may read differently or fail.
                if (string.IsNullOrEmpty(settingValue))
                {
                    logger.Warn(String.Format("{0} was NULL - using default value of {1}", name, defaultValue));
                    value = defaultValue;
                }
                else if (!decimal.TryParse(settingValue, out value))
                {
                    logger.Error(String.Format("{0} value: {1} not recognized - using default value of {2}", name, settingValue, defaultValue));
                    // TryParse leaves value at zero on failure, so the default must be assigned
                    // explicitly here.
                    value = defaultValue;
                }
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to return the setting for " + name);
            }
            return value;
        }

        /// <summary>
        /// Returns enumeration value from setting item (converts string value
        /// into enumeration value) based on setting item name provided
        /// </summary>
        /// <typeparam name="TEnum">enumeration type</typeparam>
        /// <param name="name">setting item name</param>
        /// <returns></returns>
        public TEnum GetValue<TEnum>(string name, TEnum defaultValue = default(TEnum))
        {
            // If TEnum is not an enum type, Enum.IsDefined below throws ArgumentException, the
            // catch logs it, and default(TEnum) is returned rather than defaultValue.
            TEnum value = default(TEnum);
            try
            {
                string settingValue = GetValue(name);

                // Converts value from string to appropriate enum value
                // If invalid, writes entry in log and returns the default value
                if (string.IsNullOrEmpty(settingValue))
                {
                    // Missing or empty text takes the Warn path, and defaultValue is formatted
                    // into the message through its own ToString, so an enum default appears by
                    // member name.
                    logger.Warn(String.Format("{0} was NULL - using default value of {1}", name, defaultValue));
                    value = defaultValue;
                }
                else if (!Enum.IsDefined(typeof(TEnum), settingValue))
                {
                    // IsDefined with a string checks exact, case-sensitive member names. "red" for
                    // a member Red, numeric text such as "2", and combined flags text such as "A,
                    // B" are not defined names and fall back to defaultValue, even though
                    // Enum.Parse alone would accept some of them.
                    logger.Error(String.Format("{0} value: {1} not recognized - using default value of {2}", name, settingValue, defaultValue));
                    value = defaultValue;
                }
                else
                {
                    // The name was checked above, so Parse cannot fail on an unknown name; the
                    // cast turns the boxed result back into TEnum.
                    value = (TEnum)Enum.Parse(typeof(TEnum), settingValue);
                }
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to return the setting for " + name);
            }
            return value;
        }

        /// <summary>
        /// Sets settings value based on name and new value provided. Given a
        /// string search value, it searches the settings list for a setting
        /// with the same name and sets the value to the new value provided.
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <param name="newValue">new setting value string</param>
        public void SetValue(string name, string newValue)
        {
            // Only an entry that already exists is updated; an unknown name is dropped with
            // nothing logged. The change stays in memory: no database write, no event and no new
            // LastModified until SaveToDB() runs.
            try
            {
                // Search through settings list and update the value
                // for the setting item name provided

                var setting = SettingItems.Where(x => x.Name == name).FirstOrDefault();
                // Equal values skip the assignment. A null newValue is stored as null, which
                // GetValue returns and the typed getters treat as missing.
                if ((setting != null) && (setting.Value != newValue))
                {
                    setting.Value = newValue;
                }
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Sets settings value based on name and new bool value provided.
        /// Given a string search value, it finds the setting and sets the
        /// value to the new bool value provided
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <param name="newValue">new setting value bool</param>
        public void SetValue(string name, bool newValue)
        {
            // bool.ToString gives "True" or "False", which the bool GetValue reads back after
            // upper-casing.
            try
            {
                // converts bool value to a string format, then calls
                // SetValue(string, string) to perform the operation
                SetValue(name, newValue.ToString());
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Sets settings value based on name and new int value provided. Given
        /// a string search value, it finds the setting and sets the value to
        /// the new int value provided
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <param name="newValue">new setting value int</param>
        public void SetValue(string name, int newValue)
        {
            // int.ToString uses the current culture. Example: 30 becomes "30" and reads back as 30
            // through Int32.TryParse under the same culture.
            try
            {
                // converts int value to a string format, then calls
                // SetValue(string, string) to perform the operation
                SetValue(name, newValue.ToString());
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Sets settings value based on name and new decimal value provided.
        /// Given a string search value, it finds the setting and sets the
        /// value to the new decimal value provided
        /// </summary>
        /// <param name="name">setting item name</param>
        /// <param name="newValue">new setting value decimal</param>
        public void SetValue(string name, decimal newValue)
        {
            // decimal.ToString keeps the scale, so 2.50m is stored as "2.50" under a culture with
            // a point separator and reads back as 2.50.
            try
            {
                // converts decimal value to a string format, then calls
                // SetValue(string, string) to perform the operation
                SetValue(name, newValue.ToString());
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Sets settings value based on name and new enumeration value
        /// provided. Given a string search value, it finds the setting and
        /// sets the value to the new enumeration value provided
        /// </summary>
        /// <typeparam name="TEnum">enumeration value</typeparam>
        /// <param name="name">setting item name</param>
        /// <param name="newValue">new setting value</param>
        public void SetValue<TEnum>(string name, TEnum newValue)
        {
            // For a defined value, ToString gives the member name, which GetValue<TEnum> accepts.
            // An undefined value becomes digits, which GetValue<TEnum> rejects in favour of its
            // default. Since TEnum is unconstrained, a null reference argument throws in ToString
            // and is logged here.
            try
            {
                // converts enumeration value to a string format, then calls
                // SetValue(string, string) to perform the operation
                SetValue(name, newValue.ToString());
            }

            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }
        }

        #endregion



    }

    /// <summary>
    /// Every key the kiosk uses, as static readonly strings. Each value is matched exactly and
    /// case-sensitively by all lookups, and dots are part of the key: no code here splits names
    /// into sections.
    /// </summary>
    public class SettingNames
    {
        public static readonly string ADMINPASSWORD = "AdminPassword";
        public static readonly string AGERESTRICTION_PIN_OVERRIDE = "AgeRestriction.Pin.Override";
        public static readonly string AGERESTRICTION_PIN = "AgeRestriction.Pin";
        public static readonly string AGERESTRICTION_CATEGORY = "AgeRestriction.Category";
        public static readonly string CAMERAENABLED = "CameraEnabled";
        public static readonly string CAMERASNAPSHOTPATH = "CameraSnapshotPath";
        public static readonly string CAMERASNAPSHOTUPLOAD = "CameraSnapshotUpload";
        public static readonly string CREDITHANDLER_ALLOWCASHCHECKOUT = "CreditHandler.AllowCashCheckout";
        public static readonly string CREDITHANDLER_CANCELATIONAUDIOALERT = "CreditHandler.CancelationAudioAlert";
        public static readonly string CREDITHANDLER_CASHCHECKOUTZEROCHANGE = "CreditHandler.CashCheckoutZeroChange";
        public static readonly string CREDITHANDLER_CASHCARD_LENGTH = "CreditHandler.CashCard.Length";
        public static readonly string CREDITHANDLER_CASHCARD_PREFIX = "CreditHandler.CashCard.Prefix";
        public static readonly string CREDITHANDLER_CASHCARD_STOREDVALUENAME = "CreditHandler.CashCard.StoredValueName";
        public static readonly string CREDITHANDLER_CASHCARD_URI = "CreditHandler.CashCard.Uri";
        public static readonly string CREDITHANDLER_CASHCARD_WEBTOKEN = "CreditHandler.CashCard.WebToken";
        public static readonly string CREDITHANDLER_CLIENT = "CreditHandler.Client";
        public static readonly string CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS = "CreditHandler.CreditHandlerCCReloadAmounts";
        public static readonly string CREDITHANDLER_EQUIPMENTID = "CreditHandler.EquipmentId";
        public static readonly string CREDITHANDLER_HEARTLAND_DEVELOPERID = "CreditHandler.Heartland.DeveloperId";
        public static readonly string CREDITHANDLER_HEARTLAND_DEVICEID = "CreditHandler.Heartland.DeviceId";
        public static readonly string CREDITHANDLER_HEARTLAND_ENCRYPTIONVERSIONTYPE = "CreditHandler.Heartland.EncryptionVersionType";
        public static readonly string CREDITHANDLER_HEARTLAND_LICENSEID = "CreditHandler.Heartland.LicenseId";
        public static readonly string CREDITHANDLER_HEARTLAND_PASSWORD = "CreditHandler.Heartland.Password";
        public static readonly string CREDITHANDLER_HEARTLAND_SITEID = "CreditHandler.Heartland.SiteId";
        public static readonly string CREDITHANDLER_HEARTLAND_STOREDVALUENAME = "CreditHandler.Heartland.StoredValueName";
        public static readonly string CREDITHANDLER_HEARTLAND_URI = "CreditHandler.Heartland.Uri";
        public static readonly string CREDITHANDLER_HEARTLAND_TALVENOTOKEN = "CreditHandler.Heartland.TalveNoToken";
        public static readonly string CREDITHANDLER_HEARTLAND_TALVENOURI = "CreditHandler.Heartland.TalveNoUri";
        public static readonly string CREDITHANDLER_HEARTLAND_USERNAME = "CreditHandler.Heartland.Username";
        public static readonly string CREDITHANDLER_HEARTLAND_VERSIONNBR = "CreditHandler.Heartland.VersionNbr";
        public static readonly string CREDITHANDLER_LYNK_MAXNUMBERATTEMPTS = "CreditHandler.Lynk.MaxNumberAttempts";
        public static readonly string CREDITHANDLER_LYNK_MAXNUMBERPIGGYBACKATTEMPTS = "CreditHandler.Lynk.MaxNumberPiggybackAttempts";
        public static readonly string CREDITHANDLER_LYNK_RETRYINTERVAL = "CreditHandler.Lynk.RetryInterval";
        public static readonly string CREDITHANDLER_MAXLIFETIME = "CreditHandler.MaxLifetime";
        public static readonly string CREDITHANDLER_MAXNUMBEROFATTEMPTS = "CreditHandler.MaxNumberOfAttempts";
        public static readonly string CREDITHANDLER_NAYAXLYNX_PASSWORD = "CreditHandler.NayaxLynx.Password";
        public static readonly string CREDITHANDLER_NAYAXLYNX_TOKENID = "CreditHandler.NayaxLynx.TokenId";
        public static readonly string CREDITHANDLER_NAYAXLYNX_URL = "CreditHandler.NayaxLynx.Url";
        public static readonly string CREDITHANDLER_NAYAXLYNX_USERNAME = "CreditHandler.NayaxLynx.Username";
        public static readonly string CREDITHANDLER_OFFLINECREDITCARDSALES = "CreditHandler.OfflineCreditCardSales";
        public static readonly string CREDITHANDLER_OFFLINESALES = "CreditHandler.OfflineSales";
        public static readonly string CREDITHANDLER_OFFLINESALESDEFAULTBALANCE = "CreditHandler.OfflineSalesDefaultBalance";
        public static readonly string CREDITHANDLER_ONECARD_DEVKEY = "CreditHandler.OneCard.DevKey";
        public static readonly string CREDITHANDLER_ONECARD_OPERATORID = "CreditHandler.OneCard.OperatorId";
        public static readonly string CREDITHANDLER_ONECARD_ORIGINID = "CreditHandler.OneCard.OriginID";
        public static readonly string CREDITHANDLER_ONECARD_PIN = "CreditHandler.OneCard.Pin";
        public static readonly string CREDITHANDLER_ONECARD_TERMINALID = "CreditHandler.OneCard.TerminalId";
        public static readonly string CREDITHANDLER_ONECARD_URL = "CreditHandler.OneCard.Url";
        public static readonly string CREDITHANDLER_RETRYINTERVALSECONDS = "CreditHandler.RetryIntervalSeconds";
        public static readonly string CREDITHANDLER_SUCCESSAUDIOALERT = "CreditHandler.SuccessAudioAlert";
        public static readonly string CREDITHANDLER_SWIPE_PREFIX = "CreditHandler.Swipe.Prefix";
        public static readonly string CREDITHANDLER_TRANSACTIONTIMEOUTSECONDS = "CreditHandler.TransactionTimeoutSeconds";
        public static readonly string CREDITHANDLER_USAT_CARDREGISTRATIONAUTOFILL = "CreditHandler.USAT.CardRegistrationAutoFill";
        public static readonly string CREDITHANDLER_USAT_CARDREGISTRATIONSENABLED = "CreditHandler.USAT.CardRegistrationsEnabled";
        public static readonly string CREDITHANDLER_USAT_CARDREGISTRATIONURI = "CreditHandler.USAT.CardRegistrationUri";
        public static readonly string CREDITHANDLER_USAT_CARDREGISTRATIONWEBSITE = "CreditHandler.USAT.CardRegistrationWebsite";
        public static readonly string CREDITHANDLER_USAT_CARDSWIPE_PROXIMITY_PASSWORD = "CreditHandler.USAT.CARDSWIPE_PROXIMITY.Password";
        public static readonly string CREDITHANDLER_USAT_CARDSWIPE_PROXIMITY_SERIALNUMBER = "CreditHandler.USAT.CARDSWIPE_PROXIMITY.SerialNumber";
        public static readonly string CREDITHANDLER_USAT_CARDSWIPE_PROXIMITY_TOKEN = "CreditHandler.USAT.CARDSWIPE_PROXIMITY.Token";
        public static readonly string CREDITHANDLER_USAT_CARDSWIPE_PROXIMITY_URI = "CreditHandler.USAT.CARDSWIPE_PROXIMITY.Uri";
        public static readonly string CREDITHANDLER_USAT_CARDSWIPE_PROXIMITY_USERNAME = "CreditHandler.USAT.CARDSWIPE_PROXIMITY.Username";
        public static readonly string CREDITHANDLER_USAT_ECOMMERCE_PASSWORD = "CreditHandler.USAT.ECOMMERCE.Password";
        public static readonly string CREDITHANDLER_USAT_ECOMMERCE_SERIALNUMBER = "CreditHandler.USAT.ECOMMERCE.SerialNumber";
        public static readonly string CREDITHANDLER_USAT_ECOMMERCE_TOKEN = "CreditHandler.USAT.ECOMMERCE.Token";
        public static readonly string CREDITHANDLER_USAT_ECOMMERCE_URI = "CreditHandler.USAT.ECOMMERCE.Uri";
        public static readonly string CREDITHANDLER_USAT_ECOMMERCE_USERNAME = "CreditHandler.USAT.ECOMMERCE.Username";
        public static readonly string CREDITHANDLER_USAT_STOREDVALUENAME = "CreditHandler.USAT.StoredValueName";
        public static readonly string DEVICES_BARCODESCANNER = "Devices.BarcodeScanner";
        public static readonly string DEVICES_BARCODESCANNERPLAYSOUND = "Devices.BarcodeScannerPlaySound";
        public static readonly string DEVICES_BILLVALIDATORPORT = "Devices.BillValidatorPort";
        public static readonly string DEVICES_BILLVALIDATORREADER = "Devices.BillValidatorReader";
        public static readonly string DEVICES_CAMERAHEIGHT = "Devices.CameraHeight";
        public static readonly string DEVICES_CAMERAWIDTH = "Devices.CameraWidth";
        public static readonly string DEVICES_CASTLESTERMINAL = "Devices.CastlesTerminal";
        public static readonly string DEVICES_DOORSWITCH = "Devices.DoorSwitch";
        public static readonly string DEVICES_DP4500COMPARISONTHRESHOLD = "Devices.DP4500ComparisonThreshold";
        public static readonly string DEVICES_DP4500TIMEOUTMILLESECONDS = "Devices.DP4500TimeoutMilleseconds";
        public static readonly string DEVICES_FINGERPRINTSCANNER = "Devices.FingerprintScanner";
        public static readonly string DEVICES_MAGNETICSTRIPEREADER = "Devices.MagneticStripeReader";
        public static readonly string DEVICES_NAYAXTERMINAL = "Devices.NayaxTerminal";
        public static readonly string DEVICES_NAYAXTERMINALPORT = "Devices.NayaxTerminalPort";
        public static readonly string DEVICES_NAYAXTERMINALSESSIONTIMEOUT = "Devices.NayaxTerminalSessionTimeout";
        public static readonly string DEVICES_NAYAXTERMINALTIMEOUT = "Devices.NayaxTerminalTimeout";
        public static readonly string DEVICES_RFIDREADER = "Devices.RfidReader";
        public static readonly string DEVICES_SENSORBOARD = "Devices.SensorBoard";
        public static readonly string DEVICES_SENSORBOARDPORT = "Devices.SensorBoardPort";
        public static readonly string DEVICES_UCBPORT = "Devices.UCBPort";
        public static readonly string DEVICES_UPT1000PORT = "Devices.UPT1000Port";
        public static readonly string DISPLAYRECEIPTOPTIONAL = "DisplayReceiptOptional";
        public static readonly string DISPLAYRECEIPTTIMEOUT = "DisplayReceiptTimeout";
        public static readonly string MIDDLEWARE_MIDDLEWAREAPIKEY = "Middleware.MiddlewareApiKey";
        public static readonly string MIDDLEWARE_MIDDLEWAREPROVISIONING = "Middleware.MiddlewareProvisioning";
        public static readonly string MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS = "Middleware.MiddlewareSendCollections";
        public static readonly string MIDDLEWARE_MIDDLEWARESENDHEARTBEAT = "Middleware.MiddlewareSendHeartbeat";
        public static readonly string MIDDLEWARE_MIDDLEWARESENDMESSAGES = "Middleware.MiddlewareSendMessages";
        public static readonly string MIDDLEWARE_MIDDLEWARESENDRELOADS = "Middleware.MiddlewareSendReloads";
        public static readonly string MIDDLEWARE_MIDDLEWARESENDSALES = "Middleware.MiddlewareSendSales";
        public static readonly string MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS = "Middleware.MiddlewareUpdateAdvertisements";
        public static readonly string MIDDLEWARE_MIDDLEWAREUPDATEBADGES = "Middleware.MiddlewareUpdateBadges";
        public static readonly string MIDDLEWARE_MIDDLEWAREUPDATECONFIGURATION = "Middleware.MiddlewareUpdateConfiguration";
        public static readonly string MIDDLEWARE_MIDDLEWAREUPDATELOCATION = "Middleware.MiddlewareUpdateLocation";
        public static readonly string MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS = "Middleware.MiddlewareUpdateProducts";
        public static readonly string MIDDLEWARE_MIDDLEWAREUPDATEPROMOTIONS = "Middleware.MiddlewareUpdatePromotions";
        public static readonly string MIDDLEWARE_MIDDLEWAREURI = "Middleware.MiddlewareUri";
        public static readonly string MULTILANGUAGEENABLED = "MultiLanguageEnabled";
        public static readonly string MULTILANGUAGE_DEFAULT = "MultiLanguage.Default";
        /// <summary>
        /// The one key the constructor seeds, so it always has an entry in a new instance.
        /// </summary>
        public static readonly string NAME = "Name";
        public static readonly string OUTOFSERVICELOCKENABLED = "OutOfServiceLockEnabled";
        public static readonly string PASSWORD = "Password";
        public static readonly string PRODUCTSEARCHENABLED = "ProductSearchEnabled";
        public static readonly string SCREENSAVERTIMEOUT = "ScreenSaverTimeout";
        public static readonly string SCREENSAVER_VOLUME = "ScreenSaver.Volume";
        public static readonly string SESSIONTIMEOUT = "SessionTimeout";
        public static readonly string SHOPPINGCART_MAXAMOUNT = "ShoppingCart.MaxAmount";
        public static readonly string SHOPPINGCART_MAXQUANTITY = "ShoppingCart.MaxQuantity";
        public static readonly string TEMPERATURELOGINTERVAL = "TemperatureLogInterval";
        /// <summary>
        /// The keys for monitors 1 to 5 follow one pattern, with Areas, Max, Offset and Shutdown
        /// suffixes matching temperatureMonitorType's property names.
        /// </summary>
        public static readonly string TEMPMONITOR_1_AREAS = "TempMonitor.1.Areas";
        public static readonly string TEMPMONITOR_1_MAX = "TempMonitor.1.Max";
        public static readonly string TEMPMONITOR_1_OFFSET = "TempMonitor.1.Offset";
        public static readonly string TEMPMONITOR_1_SHUTDOWN = "TempMonitor.1.Shutdown";
        public static readonly string TEMPMONITOR_2_AREAS = "TempMonitor.2.Areas";
        public static readonly string TEMPMONITOR_2_MAX = "TempMonitor.2.Max";
        public static readonly string TEMPMONITOR_2_OFFSET = "TempMonitor.2.Offset";
        public static readonly string TEMPMONITOR_2_SHUTDOWN = "TempMonitor.2.Shutdown";
        public static readonly string TEMPMONITOR_3_AREAS = "TempMonitor.3.Areas";
        public static readonly string TEMPMONITOR_3_MAX = "TempMonitor.3.Max";
        public static readonly string TEMPMONITOR_3_OFFSET = "TempMonitor.3.Offset";
        public static readonly string TEMPMONITOR_3_SHUTDOWN = "TempMonitor.3.Shutdown";
        public static readonly string TEMPMONITOR_4_AREAS = "TempMonitor.4.Areas";
        public static readonly string TEMPMONITOR_4_MAX = "TempMonitor.4.Max";
        public static readonly string TEMPMONITOR_4_OFFSET = "TempMonitor.4.Offset";
        public static readonly string TEMPMONITOR_4_SHUTDOWN = "TempMonitor.4.Shutdown";
        public static readonly string TEMPMONITOR_5_AREAS = "TempMonitor.5.Areas";
        public static readonly string TEMPMONITOR_5_MAX = "TempMonitor.5.Max";
        public static readonly string TEMPMONITOR_5_OFFSET = "TempMonitor.5.Offset";
        public static readonly string TEMPMONITOR_5_SHUTDOWN = "TempMonitor.5.Shutdown";
        public static readonly string THEME = "Theme";
        public static readonly string TIEREDPRICING_TIEREDPRICINGFEE = "TieredPricing.TieredPricingFee";
        public static readonly string TIEREDPRICING_TIEREDPRICINGFEETYPE = "TieredPricing.TieredPricingFeeType";
        public static readonly string TIEREDPRICING_TIEREDPRICINGTYPE = "TieredPricing.TieredPricingType";
        public static readonly string TRANSACTIONFEE = "TransactionFee";
        public static readonly string UDPMESSAGE_PORT = "UdpMessage.Port";
        public static readonly string UDPMESSAGE_SUBNETADDRESS = "UdpMessage.SubnetAddress";
        public static readonly string VENGO_ADUNITID = "Vengo.AdUnitId";
        public static readonly string VENGO_ENABLED = "Vengo.Enabled";
        public static readonly string VENGO_ORGID = "Vengo.OrganizationId";
        public static readonly string VENGO_RATIO = "Vengo.Ratio";
        public static readonly string VENGO_URI = "Vengo.Uri";

    }

    /// <summary>
    /// Plain data holder whose property names match the suffixes of the TempMonitor keys. Offset
    /// and Max are decimal and Shutdown is int, the same types the typed GetValue overloads return.
    /// Nothing in this class fills it.
    /// </summary>
    public class temperatureMonitorType
    {
        public string Id { get; set; }
        public string Areas { get; set; }
        public decimal Offset { get; set; }
        public decimal Max { get; set; }
        public int Shutdown { get; set; }

        /// <summary>
        /// Empty constructor: properties start at their type defaults, with null strings and zero
        /// numbers.
        /// </summary>
        public temperatureMonitorType()
        {
        }
    }
}
