/*
 * A Unity debug panel for building network packets by hand and sending them to a chosen address.
 * Start collects the packet type names from PacketType, leaving out response names, and creates
 * one instance for each name that resolves to a class. It also registers a handler for every
 * PacketType that stays in place and writes incoming packets into msg, and it sets the header
 * creator and the packet selector. OnGUI draws the connection fields, a grid of packet names and a
 * reflection-driven editor that changes the selected instance's fields in place. SendPacket sends
 * that same instance when the button or Enter is pressed. msg is the shared status text,
 * overwritten by every callback and send.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class PacketSendTool : MonoBehaviour
{
	int packetSelect;
	string[] packetNames;
	string ip = "127.0.0.1";
	int  port = 1688;

	/// <summary>
	/// Keyed by packet name, it holds the single instance per packet type that the field editor
	/// changes and SendPacket sends, so edits carry over between frames and between sends.
	/// </summary>
	Hashtable mObjectTable = new Hashtable();

	string msg = "MESSGAGE";

	TeldatiaNetManager<GamePacket> mNetManager = new TeldatiaNetManager<GamePacket>();

	void OnDestroy()
	{
		mNetManager.Disconnect();
	}

	void Start ()
	{
		TeldatiaThread.InitTeldatiaThread();
		packetNames = System.Enum.GetNames(typeof(PacketType));
		var temp = new System.Collections.Generic.List<string>();
		// Only names without "ResPacket" are offered in the grid, but the handler loop below still
		// registers every enum value, responses included.
		foreach(var pn in packetNames)if(!pn.Contains("ResPacket"))temp.Add(pn);
		packetNames = temp.ToArray();

		foreach(var name in packetNames)
		{
			if(name == string.Empty)continue;
			// A bare type name only resolves to a type in the calling assembly or the core
			// library. Names with no matching type get no instance, so they still show in the grid
			// but show no fields and cannot be sent.
			var type = Type.GetType(name);
			if(type == null)continue;
			mObjectTable.Add(name,Activator.CreateInstance(type));
		}
		// Each boxed enum value is unboxed as short, which only succeeds when PacketType's
		// underlying type is short.
		foreach(short val in System.Enum.GetValues(typeof(PacketType)))
		{
			Debug.Log((PacketType)val);
			// A count of -1 makes AddPacketHandler build a Keep-mode handler with Remnant 99, so
			// each packet type keeps being logged.
			AddPacketHandler((PacketType)val,(iPacket)=>{msg = iPacket.ToString();Debug.LogWarning(iPacket.ToString());},-1);
		}
		mNetManager.OnConnectResponse = (isOK)=>{msg = isOK.ToString();};
		mNetManager.OnErrorHendle = (code,obj)=>{msg = "ERROR :"+code;};
		mNetManager.OnLogHendle = (code,obj)=>{msg = "LOG :"+code;};

		mNetManager.SetHeaderCreater(new HeaderCreator());
		mNetManager.SetPacketSelector(new PacketSelector());
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.KeypadEnter)||Input.GetKeyDown(KeyCode.Return))
		{
			SendPacket();
		}
	}

	void OnGUI()
	{
		GUILayout.BeginArea(new Rect(400,Screen.height-370,Screen.width-400,370));
			GUILayout.BeginHorizontal();
				ip = GUILayout.TextField(ip);
				// int.Parse throws on text that is empty or not a number, and the empty catch
				// keeps the previous port.
				try{port = int.Parse(GUILayout.TextField(port.ToString()));}catch{}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
				if(GUILayout.Button("Connect",GUILayout.Height(70)))
				{
					mNetManager.Connect(ip,port);
				}

				if(GUILayout.Button("Disconnect",GUILayout.Height(70)))
				{
					mNetManager.Disconnect();
				}
			GUILayout.EndHorizontal();

			if(GUILayout.Button("Send Packet",GUILayout.Height(70)))
			{
				SendPacket();
			}

			GUILayout.Space(15);
			GUILayout.TextArea(msg,GUILayout.Height(215));
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(0,0,200,Screen.height));
			var current = packetNames[this.packetSelect];
			// The Hashtable indexer returns null for a name that has no instance, so the field
			// editor is skipped for it.
			var obj = mObjectTable[current];
			if(obj != null)
			{
				var cType = obj.GetType();
				ReflectionAllFields(cType,typeof(GamePacket),obj);
			}
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(400,0,Screen.width-400,Screen.height));
			// SelectionGrid lays the names out four per row and returns the clicked index, which
			// the next frame uses to pick the instance to edit.
			this.packetSelect = GUILayout.SelectionGrid(packetSelect,packetNames,4);
		GUILayout.EndArea();
	}

	void SendPacket()
	{
		try
		{
			// Any exception here, including a missing instance or a failed send, is caught and
			// only logged as "Send Error".
			msg = "Send :"+packetNames[packetSelect]+(mObjectTable[packetNames[packetSelect]]as GamePacket).packetType;
			mNetManager.SendPacket(mObjectTable[packetNames[this.packetSelect]]as GamePacket);
		}catch{Debug.LogError("Send Error");}
	}

	/// <summary>
	/// Recursively draws an IMGUI control for every public and non-public instance field of iObject
	/// and writes edits back through FieldInfo.SetValue. Null arrays, array elements and class
	/// fields are replaced with new instances so there is always something to edit, which needs a
	/// parameterless constructor on those classes.
	/// </summary>
	void ReflectionAllFields(Type iStartType,Type iTargetType,object iObject)
	{
		foreach(var field in iStartType.GetFields(BindingFlags.Instance
	                                          | BindingFlags.NonPublic | BindingFlags.Public))
		{
			var attributes = field.GetCustomAttributes(typeof(NetIOStatus),false) as NetIOStatus[];
			var sendAndReceive = NetIOStatus.eIOStatus.Send | NetIOStatus.eIOStatus.Receive;
			
			// Fields with NetIOStatus are shown only when the first attribute has both Send and
			// Receive set, and untagged fields are always shown. For example, Status = Send gives
			// Send & (Send|Receive) = Send, not both bits, so the field is skipped.
			if(attributes!=null && attributes.Length>0 && (attributes[0].Status & sendAndReceive) != sendAndReceive)continue;

			if(field.FieldType.IsArray)
			{
				var arrayValue = field.GetValue(iObject) as Array;
				if(arrayValue == null)
				{
					arrayValue = Array.CreateInstance(field.FieldType.GetElementType(),0);
					field.SetValue(iObject,arrayValue);
				}
				
				GUILayout.BeginHorizontal();
					GUILayout.Label("Array Lenght");
					int intParseValue;
					// Text that is not a number, or a negative number, leaves the length
					// unchanged.
					if(!int.TryParse(GUILayout.TextField(arrayValue.Length.ToString()),out intParseValue) || intParseValue<0)intParseValue = arrayValue.Length;
					if(intParseValue!=arrayValue.Length)
					{
						// The new array keeps min(old, new) elements: going from 3 to 5 copies 3
						// and leaves two empty slots, and going from 5 to 2 copies the first 2.
						// The loop below still walks the old array this frame, and the resized one
						// shows from the next frame.
						var a = Array.CreateInstance(field.FieldType.GetElementType(),intParseValue);
						Array.ConstrainedCopy(arrayValue,0,a,0,intParseValue>arrayValue.Length? arrayValue.Length : intParseValue);
						field.SetValue(iObject,a);
					}
				GUILayout.EndHorizontal();

				for(int i=0;i<arrayValue.Length;i++)
				{
					object aObj = arrayValue.GetValue(i);
					if(aObj == null)
					{
						// Strings get string.Empty because string has no parameterless constructor
						// for Activator to call.
						aObj = arrayValue.GetType().GetElementType() == typeof(string) ? (object)string.Empty : Activator.CreateInstance(arrayValue.GetType().GetElementType());
						arrayValue.SetValue(aObj,i);
                    }
					//是自定义类
					if(aObj.GetType() != typeof(string) && aObj.GetType().IsClass)
					{
						GUILayout.Label("-----"+arrayValue.GetType().GetElementType()+":"+i+"-----");
						ReflectionAllFields(aObj.GetType(),typeof(GamePacket),aObj);
						GUILayout.Label("----------");
					}else{
						GUILayout.Label("Index:"+i);
						var newValue = aObj;
						// Value-type elements are edited as text and parsed back. A failed parse
						// keeps the old value, and GetValue returns a boxed copy, so the change
						// only sticks through SetValue.
						try{newValue = ParsetValue(arrayValue.GetType().GetElementType(),aObj.ToString());}catch{}
						if(!newValue.Equals(aObj))
						{
							arrayValue.SetValue(newValue,i);
						}
					}
				}
			}else if(field.FieldType == typeof(string))
			{
				GUILayout.BeginHorizontal();
					GUILayout.Label(field.Name);
					var str = field.GetValue(iObject) as string;
					str = str == null ? string.Empty : str;
					var newStr = GUILayout.TextField(str);
					if(!newStr.Equals(str))
					{
						field.SetValue(iObject,newStr);
					}
				GUILayout.EndHorizontal();
			}
			else if(field.FieldType.IsClass)
			{
				GUILayout.Label("-----"+field.FieldType+"-----");
				var fValue = field.GetValue(iObject);
				if(fValue == null)
				{
					fValue = Activator.CreateInstance(field.FieldType);
					field.SetValue(iObject,fValue);
				}
				// Nested objects recurse with their runtime type, so subclass fields are shown as
				// well.
				ReflectionAllFields(fValue.GetType(),typeof(object),fValue);
				GUILayout.Label("----------");
			}else if(field.FieldType.IsEnum){
                GUILayout.BeginHorizontal();
                GUILayout.Label(field.Name);
                GUILayout.EndHorizontal();
			}
			else if(field.FieldType.IsValueType)
			{
				GUILayout.BeginHorizontal();
					// Other value types go through ValueTypeSelect. A struct or type not listed
					// there leaves an empty row.
					ValueTypeSelect(field,iObject);
				GUILayout.EndHorizontal();
			}
		}
	}

	void ValueTypeSelect(FieldInfo iField,object iObject)
	{
		// Dispatch works on the full type name. String fields never reach here from
		// ReflectionAllFields, because it only calls this for value types.
		switch(iField.FieldType.ToString())
		{
			case "System.Int16":ValueTypeParser<Int16>(iField,iObject);break;
			case "System.Int32":ValueTypeParser<Int32>(iField,iObject);break;
			case "System.Int64":ValueTypeParser<Int64>(iField,iObject);break;
			case "System.Single":ValueTypeParser<float>(iField,iObject);break;
			case "System.Double":ValueTypeParser<double>(iField,iObject);break;
			case "System.Byte":ValueTypeParser<Byte>(iField,iObject);break;
			case "System.SByte":ValueTypeParser<SByte>(iField,iObject);break;
			case "System.Boolean":ValueTypeParser<Boolean>(iField,iObject);break;
			case "System.String":ValueTypeParser<string>(iField,iObject);break;
		}
	}

	void ValueTypeParser<T>(FieldInfo iField,object iObject)
	{
		// The cast unboxes the field's boxed value, so T must match the field type exactly, which
		// ValueTypeSelect ensures.
		T value =(T)iField.GetValue(iObject);
		value = value == null ? default(T):value;
		var newValue = value;
		try
		{
			GUILayout.Label(iField.Name);
			// The value goes through ToString, a text field and T's Parse. Text like "12a" for
			// Int32 throws, the error is logged and the old value stays.
			newValue = (T)ParsetValue(typeof(T),value.ToString());
		}catch(Exception e){Debug.LogError(e);}
		if(!newValue.Equals(value))
		{
			iField.SetValue(iObject,newValue);
		}
	}

	/// <summary>
	/// Draws a text field and converts its text with the type's static Parse(string), found by
	/// reflection. Parse errors come back wrapped in TargetInvocationException, which the callers
	/// catch.
	/// </summary>
	object ParsetValue(Type iType,string iStringValue)
	{
		if(iType == typeof(string))return GUILayout.TextField(iStringValue);
		MethodInfo method = iType.GetMethod("Parse",new Type[]{typeof(string)});
		return method.Invoke(null,new object[]{GUILayout.TextField(iStringValue)});
	}

	/// <summary>
	/// Maps a received header's packetType to a CLR type with the same bare-name lookup that Start
	/// uses.
	/// </summary>
	class PacketSelector:IPacketSelector<GamePacket>
	{
		public Type SelectPacket (GamePacket iPacketHeader)
		{
			Debug.Log("SelectPacket: "+iPacketHeader.packetType+":"+iPacketHeader.packetType.ToString());
			return Type.GetType(iPacketHeader.packetType.ToString());
		}
	}

	class HandleCheck:IHendleCheck<GamePacket>
	{
		private PacketType packetType;
		public HandleCheck(PacketType packetType)
		{
			this.packetType = packetType;
		}
		
		public bool Check(GamePacket iHeader)
		{
			// A handler fires only for packets whose header packetType equals the one it was built
			// with.
			return this.packetType == iHeader.packetType;
		}

		public string ShowPacketType()
		{
			return packetType.ToString();
		}
	}

	class HeaderCreator:IHeaderCreater<GamePacket>
	{
		public HeaderCreator(){}
		public GamePacket InitializeHeader (GamePacket iHeader)
		{
			// The size is counted over the Send fields of the packet's runtime type. For example,
			// if GetPacketSize returns 10, size is set to 8.
			var size = PacketUtility.GetPacketSize(iHeader,iHeader.GetType(),NetIOStatus.eIOStatus.Send,false);
			iHeader.size = (Int16)(size - 2);
			return iHeader;
		}
	}

	/// <summary>
	/// A count of -1 builds a Keep-mode handler with Remnant 99. Any other count builds a Temporary
	/// handler whose Remnant is that count, 1 by default.
	/// </summary>
	public void AddPacketHandler(PacketType packetType,ReceiveEventHandler<GamePacket> callback,int count=1)
	{
		var packethendle = new PacketHendle<GamePacket>();
		packethendle.Remnant = count == -1 ? 99 : count;
		packethendle.Mode = count == -1 ? eHendleMode.Keep : eHendleMode.Temporary;
		packethendle.HendleCheck = new HandleCheck(packetType);
		packethendle.Callback = callback;
		mNetManager.AddHendle(packethendle);
	}
}
