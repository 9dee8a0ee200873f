/*
 * Version 2 settings model. Its general section gains an analytics flag, its toolbar gains a
 * stream flag, and it adds a notifications section. https, connections and gateway keep their
 * version 1 types, which lets the first-to-second converter pass those objects straight through.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings
{
    using Fiddler.WebUi.SettingsConversion.Interfaces;
    using Fiddler.WebUi.SettingsConversion.Settings.ConnectionsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GatewaySettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.HttpsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.NotificationsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.ToolbarSettings;

    [SettingsVersion(2)]
    internal class SettingsV2 : ISettings
    {
        public GeneralSettingsV1 general { get; set; }

        public HttpsSettingsV0 https { get; set; }

        public ConnectionsSettingsV1 connections { get; set; }

        public GatewaySettingsV0 gateway { get; set; }

        public ToolbarSettingsV1 toolbar { get; set; }

        public NotificationsSettingsV0 notifications { get; set; }
    }
}
