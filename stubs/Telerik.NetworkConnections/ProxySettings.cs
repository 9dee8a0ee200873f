// Stand-in for the network connections library: a connection's proxy settings, compared by value.
namespace Telerik.NetworkConnections
{
	public record ProxySettings
	{
		public string HttpProxyHost { get; set; }

		public int HttpProxyPort { get; set; }
	}
}
