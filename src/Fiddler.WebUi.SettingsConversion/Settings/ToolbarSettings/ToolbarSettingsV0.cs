/*
 * Holds the toolbar decode flag, set false when upgrading from version 0.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings.ToolbarSettings
{
    internal class ToolbarSettingsV0
    {
        public bool decode;
    }
}
