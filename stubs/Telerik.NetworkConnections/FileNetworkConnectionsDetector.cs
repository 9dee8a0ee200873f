// Stand-in for the network connections library. The operating system's proxy settings can't be
// changed here, so each connection's settings live in the JSON file that the environment variable
// NETWORK_CONNECTIONS_FILE names: { "namespace": { "connection name": { ProxySettings } } }.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Telerik.NetworkConnections
{
	public abstract class FileNetworkConnectionsDetector : INetworkConnectionsDetector
	{
		protected FileNetworkConnectionsDetector(string connectionNamespace)
		{
			ConnectionNamespace = connectionNamespace;
		}

		public string ConnectionNamespace { get; }

		public ProxySettings GetProxySettings(string connectionName)
		{
			return GetConnections(ReadFile())[connectionName];
		}

		public void SetProxySettings(string connectionName, ProxySettings proxySettings)
		{
			var file = ReadFile();
			var connections = GetConnections(file);
			if (!connections.ContainsKey(connectionName))
			{
				throw new KeyNotFoundException($"No connection '{connectionName}' in '{ConnectionNamespace}'.");
			}

			connections[connectionName] = proxySettings;
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(file, Formatting.Indented));
		}

		private static string FilePath =>
			Environment.GetEnvironmentVariable("NETWORK_CONNECTIONS_FILE")
			?? throw new InvalidOperationException("NETWORK_CONNECTIONS_FILE is not set.");

		private static Dictionary<string, Dictionary<string, ProxySettings>> ReadFile()
		{
			return JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, ProxySettings>>>(
				File.ReadAllText(FilePath));
		}

		private Dictionary<string, ProxySettings> GetConnections(
			Dictionary<string, Dictionary<string, ProxySettings>> file)
		{
			return file.TryGetValue(ConnectionNamespace, out var connections)
				? connections
				: throw new KeyNotFoundException($"No connection namespace '{ConnectionNamespace}'.");
		}
	}
}
