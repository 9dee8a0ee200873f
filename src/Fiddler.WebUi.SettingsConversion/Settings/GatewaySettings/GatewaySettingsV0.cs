namespace Fiddler.WebUi.SettingsConversion.Settings.GatewaySettings
{
    /// <summary>
    /// This is shared by versions 0, 1 and 2. Changing it changes all three stored shapes.
    /// </summary>
    internal class GatewaySettingsV0
    {
        /// <summary>
        /// Gateway mode.
        /// </summary>
        public GatewayModeV0 mode;

        /// <summary>
        /// Proxy.
        /// </summary>
        public string proxy;

        /// <summary>
        /// Bypass list.
        /// </summary>
        public string bypassList;
    }

    /// <summary>
    /// Gateway mode.
    /// </summary>
    internal enum GatewayModeV0
    {
        /// <summary>
        /// Read Proxy settings from IE/WPAD
        /// </summary>
        UseSystemProxy = 1,

        /// <summary>
        /// Manually configure connection to proxy
        /// </summary>
        ManualConfiguration = 2,

        /// <summary>
        /// Tell clients we don't have a gateway proxy
        /// </summary>
        NoProxy = 3
    }
}
