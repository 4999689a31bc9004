/*
 * Holds a host name with an optional port and description, all set only by the constructors; an
 * omitted port stays 0 and an omitted description stays null.
 */
namespace Chanalyzer
{
	public class SocketDescriptor
	{
		private string hostName;
		private int port;
		private string description;

		#region Constructors

		public SocketDescriptor(string hostName)
		{
			this.hostName = hostName;
		}

		public SocketDescriptor(string hostName, int port)
		{
			this.hostName = hostName;
			this.port = port;
		}

		public SocketDescriptor(string hostName, int port, string description)
		{
			this.hostName = hostName;
			this.port = port;
			this.description = description;
		}

		#endregion
	}
}
