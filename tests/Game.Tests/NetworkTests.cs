/*
 * Drives the client's network code over real loopback sockets and in-memory streams. RoundTrip
 * pushes packets through LoopbackServer's writer and reader to check field encoding. Connect
 * builds a fresh engine, thread and module manager, then has a NetworkModule reach a listener the
 * test owns. The NetworkModule tests share that setup, and each test closes the accepted socket
 * and stops its listener in a finally block. The last test reads DrGameModule's reports with
 * PacketUtility, header first, to check its separate protocol.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Xunit;

namespace Game.Tests
{
	public class NetworkTests
	{
		/// <summary>Runs frames until the condition holds, giving the socket threads real time (up to about 6 s).</summary>
		internal static void Until(System.Func<bool> condition)
		{
			// The 10 ms sleep sits inside the condition, so each frame checked gives the socket
			// threads time to run; 600 checks of 10 ms make the bound.
			Engine.Until(() => { System.Threading.Thread.Sleep(10); return condition(); }, 600);
		}

		/// <summary>Writes the packet with the client's serializer (size = bytes - 2) and reads it back as the client's reader does.</summary>
		static GamePacket RoundTrip(GamePacket packet)
		{
			var stream = new MemoryStream();
			LoopbackServer.WritePacket(stream, packet);
			byte[] bytes = stream.ToArray();
			// The size field leaves out the two bytes that carry it. For example, the raw packet
			// written later is 7 bytes and declares size 5.
			Assert.Equal(bytes.Length - 2, packet.size);
			var reader = new BinaryReader(new MemoryStream(bytes));
			GamePacket read = LoopbackServer.ReadPacket(reader);
			// The reader must end exactly at the packet's last byte; reading short or long would
			// misalign the next packet on a live stream.
			Assert.Equal(bytes.Length, reader.BaseStream.Position);
			return read;
		}

		[Fact]
		public void PacketsReadBackWithTheirFields()
		{
			var request = new WuYingPvPDataPacket
			{
				battleNumber = 3, winLose = 1, targetPlayerName = "對手", formationID = 7, selfOldRanking = 12,
				partners_data = new[] { new Partner { pack_id = 5, partner_id = 101, lv = 9, exp = 300, pack_equip_id = new[] { 1, 2, 3 },
					pack_card_id = new[] { 4, 5, 6 }, partnerSkill = new[] { new PartnerSkill { skill_id = 8, skill_exp = 2 } } } },
				items_data = new[] { new Item { pack_id = 1, id = 500002, amount = 40 } },
			};
			var back = Assert.IsType<WuYingPvPDataPacket>(RoundTrip(request));
			// The casts make both tuples' element types match, so Assert.Equal compares them field
			// by field.
			Assert.Equal((3, (byte)1, "對手", 7), (back.battleNumber, back.winLose, back.targetPlayerName, back.formationID));
			// The packet was built with 12, so -1 coming back shows the field was never written.
			Assert.Equal(-1, back.selfOldRanking);	// CLIENT: kept off the wire
			Partner partner = Assert.Single(back.partners_data);
			Assert.Equal((5, 101, (short)9, 300), (partner.pack_id, partner.partner_id, partner.lv, partner.exp));
			Assert.Equal(new[] { 1, 2, 3 }, partner.pack_equip_id);
			Assert.Equal(new[] { 4, 5, 6 }, partner.pack_card_id);
			Assert.Equal((8, (short)2), (partner.partnerSkill[0].skill_id, partner.partnerSkill[0].skill_exp));
			Item item = Assert.Single(back.items_data);
			Assert.Equal((1, 500002, 40), (item.pack_id, item.id, item.amount));

			var reply = new MailOpenParcelResPacket
			{
				error_code = -3, iap_type = 2, iap_serial_id = 77, add_vipexp = 120,
				equip = new Equip { pack_id = 1, id = 100201, equip_lv = 4, evo_chance = 2 },
				soulCard = new SoulCard { pack_id = 2, id = 200301, HP = 50, ATK = 60, DEF = 70 },
				item = new Item { pack_id = 3, id = 600001, amount = 2 },
				formation = new Formation { pack_id = 4, id = 30102 },
			};
			var res = Assert.IsType<MailOpenParcelResPacket>(RoundTrip(reply));
			Assert.Equal(PacketType.MailOpenParcelResPacket, res.packetType);
			Assert.Equal(((sbyte)-3, (sbyte)2, 77, 120), (res.error_code, res.iap_type, res.iap_serial_id, res.add_vipexp));
			Assert.Equal((1, 100201, (short)4, (byte)2), (res.equip.pack_id, res.equip.id, res.equip.equip_lv, res.equip.evo_chance));
			Assert.Equal((2, 200301, 50, 60, 70), (res.soulCard.pack_id, res.soulCard.id, res.soulCard.HP, res.soulCard.ATK, res.soulCard.DEF));
			Assert.Equal((3, 600001, 2), (res.item.pack_id, res.item.id, res.item.amount));
			Assert.Equal((4, 30102), (res.formation.pack_id, res.formation.id));
		}

		/// <summary>A NetworkModule, added as LogicModule adds it, connected to a listener of the test's own on 127.0.0.1.</summary>
		static NetworkModule Connect(TcpListener listener, out TcpClient server)
		{
			Engine.Fresh();
			TeldatiaThread.InitTeldatiaThread();
			TeldatiaModuleManager.CreateInstance();
			listener.Start();
			var net = TeldatiaModuleManager.Instance.AddModule<NetworkModule>();
			bool connected = false;
			// The callback is set before Connect so that a quick result is not missed.
			net.OnConnectResponse = result => connected = result;
			net.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			// AcceptTcpClient blocks until the client's connection arrives; only then does the
			// test wait for the callback.
			server = listener.AcceptTcpClient();
			Until(() => connected);
			return net;
		}

		[Fact]
		public void NetworkModuleHandsRepliesToTheirHandlers()
		{
			// Port 0 lets the OS choose a free port, which the test reads back from LocalEndpoint.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			var net = Connect(listener, out TcpClient server);
			try
			{
				var once = new List<long>();
				var every = new List<long>();
				// Two handlers for one packet type: the ONETIME one should see only the first
				// reply, and the LOW-priority one every reply.
				net.AddPacketHandler(PacketType.CorrectionTimeResPacket, p => once.Add(((CorrectionTimeResPacket)p).serverTime), ReceiveHandlerType.ONETIME);
				net.AddPacketHandler(PacketType.CorrectionTimeResPacket, p => every.Add(((CorrectionTimeResPacket)p).serverTime), ListenerPriority.LOW);
				net.SendPacket(new LoginPacket { account = "guest", password = "pw", deviceInfo = "", OS = "" });

				NetworkStream stream = server.GetStream();
				var login = Assert.IsType<LoginPacket>(LoopbackServer.ReadPacket(new BinaryReader(stream)));
				Assert.Equal(("guest", "pw"), (login.account, login.password));
				// A packet type the client has no class for (size 5, type -1, big-endian; 3 body bytes) is skipped whole.
				stream.Write(new byte[] { 0, 5, 0xFF, 0xFF, 1, 2, 3 });
				// These packets come after the unknown one, so their arrival in order shows the
				// skip took exactly its 5 declared bytes.
				foreach (long time in new long[] { 11, 22, 33 })
					LoopbackServer.WritePacket(stream, new CorrectionTimeResPacket { serverTime = time });

				// The persistent handler is the last to see all three packets, so the test waits
				// on it.
				Until(() => every.Count == 3);
				Assert.Equal(new long[] { 11 }, once);
				Assert.Equal(new long[] { 11, 22, 33 }, every);
				Assert.True(net.IsConnecting);
			}
			finally
			{
				net.Disconnect();
				server.Close();
				listener.Stop();
			}
		}

		[Fact]
		public void ADisconnectedModuleConnectsAgain()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			var net = Connect(listener, out TcpClient server);
			try
			{
				net.Disconnect();
				server.Close();
				bool connected = false;
				net.OnConnectResponse = result => connected = result;
				net.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
				// The listener's backlog completes the TCP handshake, so the client can report
				// success before the test accepts.
				Until(() => connected);
				server = listener.AcceptTcpClient();
				Assert.True(net.IsConnecting);
				Assert.Equal((0UL, 0UL), (net.GetAverageReceiveCount(), net.GetAverageSendCount()));	// within the first second
			}
			finally
			{
				net.Disconnect();
				server.Close();
				listener.Stop();
			}
		}

		[Fact]
		public void AnUnansweredRequestDropsTheConnectionAfterThirtySeconds()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			var net = Connect(listener, out TcpClient server);
			try
			{
				// A persistent handler (server pushes) waits for nothing.
				net.AddPacketHandler(PacketType.BroadcastPacket, p => { }, ListenerPriority.LOW);
				// Counts are seconds times 30 frames. Forty seconds with only a persistent handler
				// must leave the connection open.
				Engine.Frames(40 * 30);
				Assert.True(net.IsConnecting);

				net.AddPacketHandler(PacketType.CorrectionTimeResPacket, p => { }, ReceiveHandlerType.ONETIME);
				net.SendPacket(new CorrectionTimePacket());
				// The one-time handler now waits on a reply. The link survives 29 s but is gone by
				// 31 s, which brackets the 30 s limit.
				Engine.Frames(29 * 30);
				Assert.True(net.IsConnecting);
				Engine.Frames(2 * 30);
				Assert.False(net.IsConnecting);
			}
			finally
			{
				// The module has already dropped its connection, so only the test's sockets are
				// closed here.
				server.Close();
				listener.Stop();
			}
		}
	
		/// <summary>The log reporter, as a caller runs it: an error logged after Connect reaches its server as a StringPacket in
		/// the module's format, a plain log sends nothing, and a screenshot arrives as a ScreenShotPacket with its PNG.</summary>
		[Fact]
		public void DrGameModuleSendsErrorsAndScreenShotsToItsServer()
		{
			Engine.Fresh();
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			DrGameModule reporter = DrGameModule.CreateInstnace();
			bool connected = false;
			reporter.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, result => connected = result);
			// The using block closes the accepted socket after the finally block stops the
			// listener.
			using (TcpClient server = listener.AcceptTcpClient())
				try
				{
					Until(() => connected);
					UnityEngine.Debug.Log("a plain log");
					UnityEngine.Debug.LogError("an error");
					var shot = new UnityEngine.Texture2D(2, 1);
					shot.SetPixel(0, 0, UnityEngine.Color.red);
					reporter.SendScreenShot("shot01", shot);

					var reader = new BinaryReader(server.GetStream());
					// The first report read is the error, which shows that the plain log produced
					// no packet.
					var error = Assert.IsType<StringPacket>(ReadReport(reader));
					Assert.StartsWith("an error\n", error.message);
					// The socket reads run no frames, so the frame count still matches the frame
					// in which the error was logged.
					Assert.Contains("Message ID : " + UnityEngine.Time.frameCount, error.message);
					var screenShot = Assert.IsType<ScreenShotPacket>(ReadReport(reader));
					Assert.Equal("shot01", screenShot.name);
					// The PNG bytes must equal a fresh encoding of the same texture, and they must
					// load back at 2×1.
					Assert.Equal(shot.EncodeToPNG(), screenShot.screenShot);
					var back = new UnityEngine.Texture2D(0, 0);
					Assert.True(back.LoadImage(screenShot.screenShot));
					Assert.Equal((2, 1), (back.width, back.height));
				}
				finally
				{
					reporter.Disconnect();
					listener.Stop();
				}
		}

		/// <summary>One packet of the log reporter's protocol, read as TeldatiaNetManager reads: the header, then the body its type names.</summary>
		static PacketHeader ReadReport(BinaryReader reader)
		{
			var header = new PacketHeader();
			// The header is read on its own first, because its type decides which body class to
			// fill.
			PacketUtility.ReadDataToFields(reader, typeof(PacketHeader), typeof(PacketHeader), header, true);
			// Type 0 is read as a StringPacket and any other type as a ScreenShotPacket, the only
			// two kinds this test expects.
			PacketHeader packet = header.type == 0 ? new StringPacket() : new ScreenShotPacket();
			PacketUtility.ReadDataToFields(reader, typeof(PacketHeader), packet.GetType(), packet, false);
			// The header's size must match the computed size of the body just read.
			Assert.Equal(PacketUtility.GetPacketSize(packet, packet.GetType(), NetIOStatus.eIOStatus.Write, false), header.size);
			return packet;
		}
	}
}
