namespace Fiddler.WebUi.SettingsConversion.Settings.ConnectionsSettings
{
    /// <summary>
    /// Version 0 connections. Version 1 extends it by inheritance.
    /// </summary>
    internal class ConnectionsSettingsV0
    {
        /// <summary>
        /// The default listen port for the fiddler.
        /// </summary>
        public ushort listenPort;

        /// <summary>
        /// Register fiddler as system proxy at startup.
        /// </summary>
        public bool registerAsSystemProxyOnStartup;
    }
}
