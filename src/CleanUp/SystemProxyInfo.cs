using Telerik.NetworkConnections;

namespace CleanUp
{
	/// <summary>
	/// The contents of system-proxy-info.json: the proxy settings that the proxy application set,
	/// and each connection's settings from before.
	/// </summary>
	class SystemProxyInfo
	{
		public ProxySettings FiddlerSettings { get; set; }

		public ConnectionState[] SystemSettingsBeforeFiddler { get; set; }
	}

	class ConnectionState
	{
		public string ConnectionNamespace { get; set; }

		public string ConnectionName { get; set; }

		public ProxySettings ProxySettings { get; set; }
	}
}
