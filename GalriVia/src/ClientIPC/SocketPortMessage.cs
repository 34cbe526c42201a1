/*
 * Reports a socket port number with a timestamp; port defaults to -1, but the constructor always
 * sets it.
 */
namespace GalriVia.ClientIPC
{
	public class SocketPortMessage
	{
		public SocketPortMessage(int port, long timeStamp)
		{
			this.port = port;
			this.TimeStamp = timeStamp;
		}

		public string MessageType = "SocketPortMessage";

		public int port = -1;

		public long TimeStamp;
	}
}
