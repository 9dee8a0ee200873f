/*
 * Version 1 settings model: it adds HTTPS and toolbar sections and uses the connections type that
 * carries the remote-connection flag. The zero-to-first converter produces it, and the
 * first-to-second converter reads it, passing https, connections and gateway on unchanged.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings
{
    using Fiddler.WebUi.SettingsConversion.Interfaces;
    using Fiddler.WebUi.SettingsConversion.Settings.ConnectionsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GatewaySettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.HttpsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.ToolbarSettings;

    [SettingsVersion(1)]
    internal class SettingsV1 : ISettings
    {
        public GeneralSettingsV0 general { get; set; }

        public HttpsSettingsV0 https { get; set; }

        public ConnectionsSettingsV1 connections { get; set; }

        public GatewaySettingsV0 gateway { get; set; }

        public ToolbarSettingsV0 toolbar { get; set; }
    }
}
