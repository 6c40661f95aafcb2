/*
 * Does the kiosk host's part: loads a settings file into the database and the database into
 * memory, saves each NAME=VALUE argument, prints the settings and writes Configuration.xml.
 * Kiosk.db and Configuration.xml land in the working directory.
 */
using System;
using ConfigurationService;
using NLog;

if (args.Length == 0)
{
    Console.WriteLine("usage: dotnet run --project example -- FILE [NAME=VALUE ...]");
    return;
}

// The library's warnings and errors go to the console.
LogManager.Setup().LoadConfiguration(b => b.ForLogger().WriteToConsole());

var configuration = new ConfigurationService.ConfigurationService("Example kiosk");
configuration.SettingsUpdated += (sender, e) => Console.WriteLine("SettingsUpdated raised");

configuration.LoadFromFile(args[0]);
configuration.LoadFromDB();

foreach (var argument in args[1..])
{
    // The value is everything after the first '='.
    var parts = argument.Split('=', 2);
    configuration.SaveToDB(parts[0], parts.Length > 1 ? parts[1] : "");
}

foreach (var setting in configuration.SettingItems)
{
    Console.WriteLine("{0} = {1} (LocalOnly {2})", setting.Name, setting.Value, setting.LocalOnly);
}
Console.WriteLine("Theme as themeTypes: {0}", configuration.GetValue<themeTypes>(SettingNames.THEME));
Console.WriteLine("SessionTimeout as int: {0}", configuration.GetValue(SettingNames.SESSIONTIMEOUT, 0));

configuration.SaveToFile();
Console.WriteLine("Configuration.xml written");
