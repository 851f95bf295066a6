// Stand-in for the game server: answers each request packet with the reply packets the client waits for, in process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

namespace Teldatia.ProjExpand.VirtualServer
{
	/// <summary>
	/// The plain game server that VirtualServerModule runs in process and the loopback TCP front serves over a socket.
	/// SendPacket takes a request, Update answers the pending requests into virtualPacketQueue. A reply is paired with its
	/// request by the client's own naming (XPacket -> XResPacket, X -> XRes, ...Request... -> ...Response.../...Res...),
	/// found by reflection over PacketType and the packet classes, plus the few pairs the client names otherwise.
	/// Reply fields keep their defaults (strings empty, arrays empty, nested objects created) unless the data file
	/// (ServerData.json, read at run time) gives a value under "replies" -> packet class name -> field name.
	/// </summary>
	public class VirtualServer
	{
		public const string DataFileName = "ServerData.json";

		/// <summary>
		/// Where the data file is read from; by default stubs/GameServer/ServerData.json of the first folder above the
		/// program that holds one, else ServerData.json beside the program. Set it before Init (or before the first reply).
		/// </summary>
		public static string DataPath = FindDataPath();

		/// <summary>
		/// What LoginModule waits for after LoginPacket (its init packets, LoginModule.LoginDefaultSetting). LoginFailedPacket
		/// comes first with error_code 0, which LoginModule takes as no failure (it only closes the loading dialog): it answers
		/// the counted handler that NetworkModule would otherwise time out on after 30 s. FightingRpSwitchResPacket likewise.
		/// </summary>
		static readonly PacketType[] LoginPushes = new PacketType[] {
			PacketType.LoginFailedPacket, PacketType.PlayerInitPacket, PacketType.EquipInitPacket, PacketType.SoulCardInitPacket,
			PacketType.ItemInitPacket, PacketType.PartnerInitPacket, PacketType.LineupInitPacket, PacketType.WuYingReportInitPacket,
			PacketType.WuYingStatePacket, PacketType.DrawSoulCardStatePacket, PacketType.GameFunctionInitPacket,
			PacketType.TianMingInitPacket, PacketType.FuMoBossInitPacket, PacketType.FriendSystemInitPacket, PacketType.LoginBounsPacket,
			PacketType.WuYingTimeStatePacket, PacketType.FuMoTimeStatePacket, PacketType.FightingRpSwitchResPacket,
			PacketType.CollectSoulCardAmountPacket, PacketType.FormationInitPacket, PacketType.FuYingLoginPacket,
		};

		/// <summary>
		/// Requests whose replies the client waits for under other names than the naming gives (its handler registrations).
		/// </summary>
		static readonly Dictionary<PacketType, PacketType[]> IrregularPairs = new Dictionary<PacketType, PacketType[]> {
			{ PacketType.LoginPacket, LoginPushes },
			{ PacketType.AccountClientInfoLoginPacket, new PacketType[] { PacketType.AccountLoginResPacket } },	// GameManager.CheckServerList
			{ PacketType.DrawSoulCardWithItemPacket, new PacketType[] { PacketType.DrawSoulCardResPacket } },
			{ PacketType.GetStoryState, new PacketType[] { PacketType.TianMingInitPacket } },	// TianMingLvUpDateCommand
			{ PacketType.WuYingChallengePacket, new PacketType[] { PacketType.WuYingStatePacket, PacketType.WuYingPvPDataPacket } },
			{ PacketType.WuYingRevengePacket, new PacketType[] { PacketType.WuYingStatePacket, PacketType.WuYingPvPDataPacket } },
			{ PacketType.WuYingStateDataPacket, new PacketType[] { PacketType.WuYingStatePacket } },	// WuYingResetChallengeAmount
			{ PacketType.FuYingReplayPacket, new PacketType[] { PacketType.FuYingReplayResPacket, PacketType.FightingReplay } },	// FuYingWagerPlayerDetailCommand
		};

		/// <summary>
		/// Seconds between marquee pushes. A game server broadcasts its marquee lines (MarqueesInfoPacket, when the data file
		/// gives them) from a login on, with the login's pushes and again after each period: the client keeps the lines only
		/// while its marquee shows, which it does not yet at login.
		/// </summary>
		public const float MarqueePeriod = 10f;

		static Dictionary<string, Type[]> s_Pairs;

		/// <summary>
		/// Seconds the server has run; its host advances it (VirtualServerModule by the frame time).
		/// </summary>
		public float time;

		/// <summary>
		/// Replies waiting for the client, each a GamePacket.
		/// </summary>
		public Queue virtualPacketQueue = new Queue();

		Queue m_Requests = new Queue();
		JsonData m_Replies;
		bool m_Loaded;
		float m_NextMarquee = float.MaxValue;

		public VirtualServer()
		{
		}

		/// <summary>
		/// Starts the server afresh: clock at 0, data file read again.
		/// </summary>
		public void Init()
		{
			time = 0f;
			m_NextMarquee = float.MaxValue;
			m_Loaded = false;
			LoadData();
		}

		/// <summary>
		/// Takes a request; it is answered on the next Update. With checkResponse, a request that has no reply is logged.
		/// </summary>
		public void SendPacket(GamePacket iPacket, bool checkResponse)
		{
			if (iPacket == null)
				return;
			if (checkResponse && RepliesTo(iPacket).Length == 0)
				UnityEngine.Debug.LogWarning("VirtualServer: no reply pairs with " + iPacket.GetType().Name);
			m_Requests.Enqueue(iPacket);
		}

		/// <summary>
		/// Answers every pending request, in the order they came; then pushes the marquee when its time has come.
		/// </summary>
		public void Update()
		{
			while (m_Requests.Count != 0)
			{
				GamePacket request = (GamePacket)m_Requests.Dequeue();
				foreach (Type reply in RepliesTo(request))
					virtualPacketQueue.Enqueue(request is ChatRoomPacket ? Relay((ChatRoomPacket)request) : CreatePacket(reply));
				if (request is LoginPacket)
					m_NextMarquee = time;
			}
			if (time >= m_NextMarquee && m_Replies != null && m_Replies.ContainsKey(typeof(MarqueesInfoPacket).Name))
			{
				virtualPacketQueue.Enqueue(CreatePacket(typeof(MarqueesInfoPacket)));
				m_NextMarquee = time + MarqueePeriod;
			}
		}

		/// <summary>
		/// A chat server's relay of a sent message: the message as sent, its sender as the client reads a row ("id;name;vip",
		/// the name and VIP level of the data file's player).
		/// </summary>
		GamePacket Relay(ChatRoomPacket iSent)
		{
			PlayerInitPacket player = (PlayerInitPacket)CreatePacket(typeof(PlayerInitPacket));
			return new ChatRoomPacketRes { toUserID = iSent.toUserID, fromUserID = iSent.fromUserID + ";" + player.name + ";" + player.vip,
				subject = iSent.subject, body = iSent.body, type = iSent.type };
		}

		/// <summary>
		/// The reply classes for a request, in the order they are sent.
		/// </summary>
		public static Type[] RepliesTo(GamePacket iRequest)
		{
			Type[] replies;
			return Pairs().TryGetValue(iRequest.GetType().Name, out replies) ? replies : Type.EmptyTypes;
		}

		/// <summary>
		/// A packet of the given class with the data file's values and no null string, array or nested object.
		/// </summary>
		public GamePacket CreatePacket(Type iPacketClass)
		{
			LoadData();
			GamePacket packet = (GamePacket)Activator.CreateInstance(iPacketClass);
			Fill(packet, m_Replies != null && m_Replies.ContainsKey(iPacketClass.Name) ? m_Replies[iPacketClass.Name] : null, 0);
			CorrectionTimeResPacket correction = packet as CorrectionTimeResPacket;
			if (correction != null)
				correction.serverTime = JavaTimeNow();
			return packet;
		}

		/// <summary>
		/// Now in the client's server-time form (DataModule.ConvertDateTimeToLong): ms since 1970 less the 8 h it adds back.
		/// </summary>
		static long JavaTimeNow()
		{
			return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds - 8L * 3600 * 1000;
		}

		static Dictionary<string, Type[]> Pairs()
		{
			if (s_Pairs != null)
				return s_Pairs;
			Dictionary<string, Type[]> pairs = new Dictionary<string, Type[]>();
			foreach (string name in System.Enum.GetNames(typeof(PacketType)))
			{
				List<Type> replies = new List<Type>();
				PacketType request = (PacketType)System.Enum.Parse(typeof(PacketType), name);
				if (IrregularPairs.ContainsKey(request))
				{
					foreach (PacketType reply in IrregularPairs[request])
						if (PacketClass(reply.ToString()) != null)
							replies.Add(PacketClass(reply.ToString()));
				}
				else
				{
					string stem = name.EndsWith("Packet") ? name.Substring(0, name.Length - "Packet".Length) : name;
					string[] candidates = name.EndsWith("Packet")
						? new string[] { stem + "ResPacket", name + "Res", stem.Replace("Request", "Response") + "Packet", stem.Replace("Request", "") + "ResPacket" }
						: new string[] { name + "Res", name + "ResPacket" };
					foreach (string candidate in candidates)
						if (candidate != name && PacketClass(candidate) != null)
						{
							replies.Add(PacketClass(candidate));
							break;
						}
				}
				if (replies.Count != 0)
					pairs[name] = replies.ToArray();
			}
			return s_Pairs = pairs;
		}

		/// <summary>
		/// The packet class of a PacketType member's name, or null if the client has none.
		/// </summary>
		static Type PacketClass(string iName)
		{
			Type type = typeof(GamePacket).Assembly.GetType(iName);
			return type != null && type.IsSubclassOf(typeof(GamePacket)) && System.Enum.IsDefined(typeof(PacketType), iName) ? type : null;
		}

		void LoadData()
		{
			if (m_Loaded)
				return;
			m_Loaded = true;
			m_Replies = null;
			try
			{
				JsonData root = JsonMapper.ToObject(File.ReadAllText(DataPath));
				if (root.IsObject && root.ContainsKey("replies"))
					m_Replies = root["replies"];
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogWarning("VirtualServer: replies stay at their defaults, data file " + DataPath + " not read: " + e.Message);
			}
		}

		static string FindDataPath()
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "stubs", "GameServer", DataFileName);
				if (File.Exists(path))
					return path;
			}
			return Path.Combine(AppContext.BaseDirectory, DataFileName);
		}

		#region Filling the fields
		const int MaxDepth = 8;

		/// <summary>
		/// Sets the given values, replaces null strings/arrays/objects by empty ones, and sets each named array length
		/// field (NetArrayLength("count")) to its array's length, since the packet writer takes the length from it.
		/// </summary>
		static void Fill(object iObject, JsonData iValues, int iDepth)
		{
			for (Type type = iObject.GetType(); type != null && type != typeof(GamePacket) && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || OffTheWire(field))
						continue;
					object value = field.GetValue(iObject);
					if (iValues != null && iValues.IsObject && iValues.ContainsKey(field.Name))
						value = ToValue(iValues[field.Name], field.FieldType, iDepth);
					else if (value == null)
						value = Empty(field.FieldType, iDepth);
					else if (value is Array)
						FillElements((Array)value, iDepth);
					else if (Fillable(value.GetType(), iDepth))
						Fill(value, null, iDepth + 1);
					field.SetValue(iObject, value);
				}
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					NetArrayLength[] lengths = (NetArrayLength[])field.GetCustomAttributes(typeof(NetArrayLength), false);
					FieldInfo lengthField = lengths.Length != 0 && lengths[0].PropertyName != null ? iObject.GetType().GetField(lengths[0].PropertyName) : null;
					Array array = field.GetValue(iObject) as Array;
					if (lengthField != null && array != null)
						lengthField.SetValue(iObject, Convert.ChangeType(array.Length, lengthField.FieldType));
				}
			}
		}

		/// <summary>
		/// A field the packet code never reads from the wire (NetIOStatus without Read: CLIENT, Ignore): the client's own,
		/// which a server does not send (e.g. a reply's cache the client builds on first read).
		/// </summary>
		static bool OffTheWire(FieldInfo iField)
		{
			NetIOStatus[] status = (NetIOStatus[])iField.GetCustomAttributes(typeof(NetIOStatus), false);
			return status.Length != 0 && (status[0].Status & NetIOStatus.eIOStatus.Read) == 0;
		}

		static void FillElements(Array iArray, int iDepth)
		{
			Type element = iArray.GetType().GetElementType();
			for (int i = 0; i < iArray.Length; i++)
			{
				object value = iArray.GetValue(i);
				if (value == null)
					iArray.SetValue(Empty(element, iDepth), i);
				else if (Fillable(value.GetType(), iDepth))
					Fill(value, null, iDepth + 1);
			}
		}

		static object ToValue(JsonData iData, Type iType, int iDepth)
		{
			if (iData == null)
				return Empty(iType, iDepth);
			if (iType.IsArray)
			{
				Array array = Array.CreateInstance(iType.GetElementType(), iData.IsArray ? iData.Count : 0);
				for (int i = 0; i < array.Length; i++)
					array.SetValue(ToValue(iData[i], iType.GetElementType(), iDepth + 1), i);
				return array;
			}
			if (iData.IsObject || iData.IsArray)
			{
				object created = Empty(iType, iDepth);
				if (created != null && iData.IsObject)
					Fill(created, iData, iDepth + 1);
				return created;
			}
			object plain = iData.IsString ? (string)iData : iData.IsBoolean ? (bool)iData : iData.IsDouble ? (double)iData
				: iData.IsLong ? (long)iData : (object)(int)iData;
			if (iType.IsEnum)
				return System.Enum.ToObject(iType, Convert.ToInt64(plain));
			return Convert.ChangeType(plain, iType, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The empty value of a field type: "" for strings, a zero-length array, a new filled object of the client's own
		/// plain classes; null for anything else.
		/// </summary>
		static object Empty(Type iType, int iDepth)
		{
			if (iType == typeof(string))
				return string.Empty;
			if (iType.IsArray)
				return Array.CreateInstance(iType.GetElementType(), 0);
			if (!Fillable(iType, iDepth) || iType.IsAbstract || iType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) == null)
				return null;
			try
			{
				object created = Activator.CreateInstance(iType, true);
				Fill(created, null, iDepth + 1);
				return created;
			}
			catch (Exception)
			{
				return null;
			}
		}

		static bool Fillable(Type iType, int iDepth)
		{
			return iDepth < MaxDepth && iType.IsClass && iType.Assembly == typeof(GamePacket).Assembly
				&& !typeof(UnityEngine.Object).IsAssignableFrom(iType) && !typeof(Delegate).IsAssignableFrom(iType);
		}
		#endregion
	}
}
