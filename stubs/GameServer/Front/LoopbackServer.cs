// Stand-in for the game server: the loopback TCP front that serves VirtualServer's replies to the client's NetworkModule.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Teldatia.ProjExpand.VirtualServer;

namespace GameServer
{
	/// <summary>
	/// Listens on 127.0.0.1, reads each framed packet with the client's own serializer (PacketUtility; header size and
	/// packetType as NetworkModule writes them), hands it to one VirtualServer and writes the replies back the same way.
	/// It is the server-list server and the game server at once: its server-list entries point at its own address and port.
	/// </summary>
	public class LoopbackServer
	{
		/// <summary>
		/// The server answering the packets; shared by all connections.
		/// </summary>
		public readonly VirtualServer Server = new VirtualServer();

		TcpListener m_Listener;
		readonly List<TcpClient> m_Clients = new List<TcpClient>();
		readonly Stopwatch m_Clock = new Stopwatch();

		/// <summary>
		/// The address clients reach it at (the loopback), once started.
		/// </summary>
		public string Address { get; private set; }

		/// <summary>
		/// The port it listens on, once started.
		/// </summary>
		public int Port { get; private set; }

		/// <summary>
		/// Starts listening on the loopback at the given port (0: a free one) and returns the port.
		/// </summary>
		public int Start(int iPort = 0)
		{
			lock (Server)
				Server.Init();
			m_Listener = new TcpListener(IPAddress.Loopback, iPort);
			m_Listener.Start();
			IPEndPoint endPoint = (IPEndPoint)m_Listener.LocalEndpoint;
			Address = endPoint.Address.ToString();
			Port = endPoint.Port;
			m_Clock.Restart();
			new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" }.Start();
			return Port;
		}

		/// <summary>
		/// Stops listening and closes every connection.
		/// </summary>
		public void Stop()
		{
			if (m_Listener != null)
				m_Listener.Stop();
			lock (m_Clients)
			{
				foreach (TcpClient client in m_Clients)
					client.Close();
				m_Clients.Clear();
			}
		}

		void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_Listener.AcceptTcpClient();
					lock (m_Clients)
						m_Clients.Add(client);
					new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer connection" }.Start();
				}
			}
			catch (Exception)
			{
				// Stop closed the listener.
			}
		}

		void Serve(TcpClient iClient)
		{
			try
			{
				using (NetworkStream stream = iClient.GetStream())
				{
					BinaryReader reader = new BinaryReader(stream, new UTF8Encoding());
					while (true)
					{
						GamePacket request = ReadPacket(reader);
						if (request == null)
							continue;
						foreach (GamePacket reply in Answer(request))
							WritePacket(stream, reply);
					}
				}
			}
			catch (Exception e)
			{
				// End of stream or a closed socket is the client leaving; anything else ends only this connection.
				if (!(e is IOException || e is ObjectDisposedException || e is SocketException))
					Console.Error.WriteLine("GameServer: connection dropped: " + e);
			}
			finally
			{
				lock (m_Clients)
					m_Clients.Remove(iClient);
				iClient.Close();
			}
		}

		/// <summary>
		/// The replies of one request, taken from the VirtualServer; a server list is pointed at this front.
		/// </summary>
		public List<GamePacket> Answer(GamePacket iRequest)
		{
			List<GamePacket> replies = new List<GamePacket>();
			lock (Server)
			{
				Server.time = (float)m_Clock.Elapsed.TotalSeconds;
				Server.SendPacket(iRequest, false);
				Server.Update();
				while (Server.virtualPacketQueue.Count != 0)
					replies.Add((GamePacket)Server.virtualPacketQueue.Dequeue());
			}
			foreach (GamePacket reply in replies)
			{
				AccountLoginResPacket serverList = reply as AccountLoginResPacket;
				if (serverList == null)
					continue;
				foreach (ServerList[] list in new ServerList[][] { serverList.serverlist, serverList.logined_serverlist })
					foreach (ServerList entry in list)
					{
						entry.server_ip = Address;
						entry.server_port = Port;
					}
			}
			return replies;
		}

		/// <summary>
		/// Reads one packet: the header (size, packetType) as TeldatiaNetManager reads it, then the body of the class the
		/// packet type names. A type the client has no class for is skipped by its size. Returns null for a skipped packet.
		/// </summary>
		public static GamePacket ReadPacket(BinaryReader iReader)
		{
			GamePacket header = new GamePacket();
			PacketUtility.ReadDataToFields(iReader, typeof(GamePacket), typeof(GamePacket), header, true);
			Type type = typeof(GamePacket).Assembly.GetType(header.packetType.ToString());
			if (type == null || !type.IsSubclassOf(typeof(GamePacket)))
			{
				// size counts the packet less 2 bytes, so the body after the 4 header bytes is size - 2 long.
				iReader.ReadBytes(Math.Max(0, header.size - 2));
				return null;
			}
			GamePacket packet = (GamePacket)Activator.CreateInstance(type);
			PacketUtility.ReadDataToFields(iReader, typeof(GamePacket), type, packet, false);
			packet.size = header.size;
			return packet;
		}

		/// <summary>
		/// Writes one packet as NetworkModule does: size = packet size - 2, then every field from GamePacket down.
		/// </summary>
		public static void WritePacket(Stream iStream, GamePacket iPacket)
		{
			iPacket.size = (short)(PacketUtility.GetPacketSize(iPacket, iPacket.GetType(), NetIOStatus.eIOStatus.Write, false) - 2);
			using (MemoryStream buffer = new MemoryStream())
			{
				BinaryWriter writer = new BinaryWriter(buffer, new UTF8Encoding());
				PacketUtility.ReadDataToStream(writer, typeof(object), iPacket.GetType(), iPacket, false);
				writer.Flush();
				iStream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
			}
		}
	}
}
