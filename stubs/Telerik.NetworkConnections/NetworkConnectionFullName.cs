// Stand-in for the network connections library: a connection's namespace and name.
namespace Telerik.NetworkConnections
{
	public record NetworkConnectionFullName(string Namespace, string Name)
	{
		public override string ToString() => $"{Namespace}/{Name}";
	}
}
