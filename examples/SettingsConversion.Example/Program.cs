// Example: converts a settings file of version 0 or 1 up to version 2 and prints it.
// Usage: dotnet run --project examples/SettingsConversion.Example -- <0|1> <settings.json>
using System;
using System.IO;
using System.Linq;
using Fiddler.WebUi.SettingsConversion.Converters;
using Fiddler.WebUi.SettingsConversion.Interfaces;
using Fiddler.WebUi.SettingsConversion.Settings;
using Newtonsoft.Json;

// Versions above 1 are rejected, as are a missing, extra or non-numeric argument; exit code 1
// marks bad usage.
if (args.Length != 2 || !uint.TryParse(args[0], out var version) || version > 1)
{
    Console.Error.WriteLine("Usage: SettingsConversion.Example <0|1> <settings.json>");
    return 1;
}

var json = File.ReadAllText(args[1]);
// The version argument alone picks the model type to deserialize into.
ISettings settings = version == 0
    ? JsonConvert.DeserializeObject<SettingsV0>(json)
    : JsonConvert.DeserializeObject<SettingsV1>(json);

var converters = new ISettingsConverter<ISettings, ISettings>[]
{
    new ZeroToFirstVersionSettingsConverter(),
    new FirstToSecondVersionSettingsConverter(),
};

// Converters are chained: each pass takes the first converter whose input version matches the
// current one, and its output version picks the next. The loop ends when no converter accepts the
// version reached.
while (converters.FirstOrDefault(c => c.InputSettingsVersion == version) is { } converter)
{
    settings = converter.Convert(settings);
    version = converter.OutputSettingsVersion;
}

Console.WriteLine(JsonConvert.SerializeObject(settings, Formatting.Indented));
return 0;
