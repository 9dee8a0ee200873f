// Stand-in for the network connections library: one detector a platform's connection namespace,
// each serving that namespace of the NETWORK_CONNECTIONS_FILE file.
namespace Telerik.NetworkConnections.Windows
{
	public class WinINetNetworkConnectionsDetector : FileNetworkConnectionsDetector
	{
		public WinINetNetworkConnectionsDetector() : base("WinINet") { }
	}

	public class RasNetworkConnectionsDetector : FileNetworkConnectionsDetector
	{
		public RasNetworkConnectionsDetector() : base("RAS") { }
	}
}

namespace Telerik.NetworkConnections.Mac
{
	public class MacNetworkConnectionsDetector : FileNetworkConnectionsDetector
	{
		public MacNetworkConnectionsDetector() : base("Mac") { }
	}
}

namespace Telerik.NetworkConnections.Linux
{
	public class LinuxNetworkConnectionsDetector : FileNetworkConnectionsDetector
	{
		public LinuxNetworkConnectionsDetector() : base("Linux") { }
	}
}
