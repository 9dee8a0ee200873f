/*
 * Upgrades a version 0 settings object to version 1 by building a fresh set of section objects. It
 * carries over the auto-update flag, listen port, system-proxy startup flag and gateway values.
 * The sections new to version 1 get fixed defaults.
 */
namespace Fiddler.WebUi.SettingsConversion.Converters
{
    using Fiddler.WebUi.SettingsConversion.Interfaces;
    using Fiddler.WebUi.SettingsConversion.Settings;
    using Fiddler.WebUi.SettingsConversion.Settings.ConnectionsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GatewaySettings;
    using Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.HttpsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.ToolbarSettings;

    internal class ZeroToFirstVersionSettingsConverter : ISettingsConverter<ISettings, ISettings>
    {
        public uint InputSettingsVersion => 0;

        public uint OutputSettingsVersion => 1;

        public ISettings Convert(ISettings settings)
        {
            // The input must be a SettingsV0 with general, connections and gateway set. Any other
            // type yields null here, and the reads below throw NullReferenceException.
            var v0Settings = settings as SettingsV0;

            // HTTPS decryption, remote connections and decode always start false, whatever the
            // input held. For example, listenPort 8866 with registerAsSystemProxyOnStartup true
            // carries over unchanged, with allowRemoteComputersToConnect false beside it.
            return new SettingsV1
            {
                general = new GeneralSettingsV0
                {
                    enableAutoUpdate = v0Settings.general.enableAutoUpdate
                },
                https = new HttpsSettingsV0
                {
                    decryptHttpsTraffic = false
                },
                connections = new ConnectionsSettingsV1
                {
                    listenPort = v0Settings.connections.listenPort,
                    registerAsSystemProxyOnStartup = v0Settings.connections.registerAsSystemProxyOnStartup,
                    allowRemoteComputersToConnect = false
                },
                gateway = new GatewaySettingsV0
                {
                    mode = v0Settings.gateway.mode,
                    proxy = v0Settings.gateway.proxy,
                    bypassList = v0Settings.gateway.bypassList
                },
                toolbar = new ToolbarSettingsV0
                {
                    decode = false,
                }
            };
        }
    }
}
