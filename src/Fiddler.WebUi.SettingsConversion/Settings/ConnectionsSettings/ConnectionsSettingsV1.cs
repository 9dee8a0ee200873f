namespace Fiddler.WebUi.SettingsConversion.Settings.ConnectionsSettings
{
    /// <summary>
    /// Adds remote access. Migration from version 0 sets it to false.
    /// </summary>
    internal class ConnectionsSettingsV1 : ConnectionsSettingsV0
    {
        /// <summary>
        /// Allow remote computers to connect.
        /// </summary>
        public bool allowRemoteComputersToConnect;
    }
}
