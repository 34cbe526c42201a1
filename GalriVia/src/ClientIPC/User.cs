/*
 * Holds one connected TCP client with its network stream, a PacketParser and a receive buffer of
 * the requested size. Close releases the client, stream and parser in that order and sets each
 * field to null.
 */
using System;
using System.Net.Sockets;
using GalriVia.IPC.PacketWrapper;

namespace GalriVia.ClientIPC
{
	public class User
	{
		public User(int uid, TcpClient tcpClient, int bufferSize)
		{
			// With a null tcpClient, userId stays 0 and the stream, parser and buffer stay null.
			bool flag = tcpClient != null;
			if (flag)
			{
				this.userId = uid;
				this.tcpClient = tcpClient;
				this.ns = this.tcpClient.GetStream();
				this.parser = new PacketParser();
				this.buffer = new byte[bufferSize];
			}
		}

		/// <summary>
		/// The null checks make a second Close do nothing, and errors go to the console instead of
		/// being thrown. udpClient is not closed here.
		/// </summary>
		public void Close()
		{
			try
			{
				bool flag = this.tcpClient != null;
				if (flag)
				{
					this.tcpClient.Close();
					this.tcpClient = null;
				}
				bool flag2 = this.ns != null;
				if (flag2)
				{
					this.ns.Close();
					this.ns.Dispose();
					this.ns = null;
				}
				bool flag3 = this.parser != null;
				if (flag3)
				{
					this.parser.Clear();
					this.parser = null;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("关闭网络流异常:" + ex.Message);
			}
		}

		public int userId;

		public TcpClient tcpClient;

		public UdpClient udpClient;

		public NetworkStream ns;

		public PacketParser parser;

		public byte[] buffer;
	}
}
