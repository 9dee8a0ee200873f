/*
 * Adds a toolbar stream flag, set false when upgrading to version 2.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings.ToolbarSettings
{
    internal class ToolbarSettingsV1 : ToolbarSettingsV0
    {
        public bool stream;
    }
}
