/*
 * Adds an analytics flag, which the version 2 upgrade always sets true.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings
{
    internal class GeneralSettingsV1 : GeneralSettingsV0
    {
        public bool enableAnalytics;
    }
}
