/*
 * Holds the auto-update flag, which both converters copy across versions.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings
{
    internal class GeneralSettingsV0
    {
        public bool enableAutoUpdate;
    }
}
