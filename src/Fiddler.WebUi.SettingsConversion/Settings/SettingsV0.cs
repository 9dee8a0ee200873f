/*
 * Version 0 settings model, tagged as version 0 by its attribute, with general, connections and
 * gateway sections. The zero-to-first converter casts its input to this type and reads all three
 * sections.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings
{
    using Fiddler.WebUi.SettingsConversion.Interfaces;
    using Fiddler.WebUi.SettingsConversion.Settings.ConnectionsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GatewaySettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings;

    [SettingsVersion(0)]
    internal class SettingsV0 : ISettings
    {
        public GeneralSettingsV0 general { get; set; }

        public ConnectionsSettingsV0 connections { get; set; }

        public GatewaySettingsV0 gateway { get; set; }
    }
}
