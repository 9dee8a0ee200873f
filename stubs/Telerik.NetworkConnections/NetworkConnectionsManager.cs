// Stand-in for the network connections library: hands each connection to its namespace's detector.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.NetworkConnections
{
	public class NetworkConnectionsManager
	{
		private readonly IEnumerable<INetworkConnectionsDetector> detectors;

		public NetworkConnectionsManager(IEnumerable<INetworkConnectionsDetector> detectors)
		{
			this.detectors = detectors;
		}

		public ProxySettings GetCurrentProxySettingsForConnection(NetworkConnectionFullName fullName)
		{
			return GetDetector(fullName).GetProxySettings(fullName.Name);
		}

		public void SetProxySettingsForConnections(ProxySettings proxySettings,
			IEnumerable<NetworkConnectionFullName> fullNames)
		{
			foreach (var fullName in fullNames)
			{
				GetDetector(fullName).SetProxySettings(fullName.Name, proxySettings);
			}
		}

		private INetworkConnectionsDetector GetDetector(NetworkConnectionFullName fullName)
		{
			return detectors.FirstOrDefault(d => d.ConnectionNamespace == fullName.Namespace)
				?? throw new InvalidOperationException($"No detector for the connection namespace '{fullName.Namespace}'.");
		}
	}
}
