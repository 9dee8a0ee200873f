// Stand-in for the network connections library: serves the connections of one namespace.
namespace Telerik.NetworkConnections
{
	public interface INetworkConnectionsDetector
	{
		string ConnectionNamespace { get; }

		ProxySettings GetProxySettings(string connectionName);

		void SetProxySettings(string connectionName, ProxySettings proxySettings);
	}
}
