/*
 * When privilege is above zero, messages go to the Unity console and into a shared queue. A
 * coroutine started by SetPrivilege drains that queue into one append-only file per level under
 * the persistent data path. Errors are also forwarded to a server command found by reflection, at
 * any privilege. ToString and ToJson turn objects into a one-line field dump for packet logging.
 */
using Debug = UnityEngine.Debug;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;

public sealed class TeldatiaDebug
{
	public enum Level
	{
		/// <summary>
		/// None maps to no file, and GetPath returns the bare folder for it; the other values
		/// double as indices into FileNames.
		/// </summary>
		None = -1,
		Log,		// Lv.0
		Warning,	// Lv.1
		Error,		// Lv.2
	}

	class Message
	{
		public Level level;
		public string text;
	}

	static readonly string[] FileNames = new string[] {
		"log.txt",
		"warning.txt",
		"error.txt",
	};

	static int privilege = 0;
	static string _persistentDataPath = null;
	static List<Message> queue = new List<Message>();

	/// <summary>
	/// Truncates the log and warning files once per run; the error file is not cleared, so it keeps
	/// growing.
	/// </summary>
	static TeldatiaDebug()
	{
		// １度きりの初期化
		Clear(Level.Log);
		Clear(Level.Warning);
	}

	/// <summary>
	/// 特権設定
	/// </summary>
	public static void SetPrivilege(int value)
	{
		privilege = value;
		// Only a positive value starts the writer; at zero or below, no logger queues anything.
		if (privilege > 0) {
			TeldatiaThread.Start(LogFileProc());
		}
	}
	
	static void Println(object text, Level level)
	{
		queue.Add(new Message() {
			level = level,
			text = string.Format("[{0}]{1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), text),
		});
	}

	public static void Clear(Level level)
	{
		// FileMode.Create truncates or creates the file, and the stream is closed at once, leaving
		// it empty.
		using (File.Open(GetPath(level), FileMode.Create)) {
		}
	}

	public static string GetPath(Level level)
	{
		if (string.IsNullOrEmpty(_persistentDataPath)) {
			_persistentDataPath = Application.persistentDataPath;
		}
		if (level == Level.None) {
			return _persistentDataPath;
		} else {
			// For example, Level.Warning gives the cached folder followed by /warning.txt.
			string path = string.Format("{0}/{1}", _persistentDataPath, FileNames[(int) level]);
			return path;
		}
	}

	static IEnumerator LogFileProc()
	{
		while (true) {
			// ログのレベルごとに分割する
			var messages = new List<Message>(queue);
			queue.Clear();
			var D = from x in messages group x by x.level into g select g;
			foreach (var g in D) {
				var lines = from x in g select x.text;
				using (var fileStream = new FileStream(GetPath(g.Key), FileMode.Append)) {	// キューを消化してる最中に排他するために、この位置に配置
					using (var writer = new StreamWriter(fileStream)) {
						foreach (var line in lines) {
							writer.WriteLine(line);
						}
					}
				}
				// Yields a frame after each file and after each pass, so writing is spread across
				// frames and the loop never ends.
				yield return null;
			}
			yield return null;
		}
	}

	/// <summary>
	/// 通常ログ
	/// </summary>
	public static void Log(object message)
	{
		if (privilege > 0) {
			Debug.Log(message);
			Println(message, Level.Log);
		}
	}

	/// <summary>
	/// サーバへエラーログを送信する
	/// </summary>
	public static void LogToServer(string text)
	{
		// Resolved by reflection in the game's own assembly (Unity's Assembly-CSharp); if the type or
		// its Send method is absent, the report is silently dropped.
		Assembly assembly = typeof(TeldatiaDebug).Assembly;
		if (assembly == null)
			return;
		
		Type cmdType = assembly.GetType("GameErrorCommand");
		if (cmdType == null)
			return;

		MethodInfo sendMethod = cmdType.GetMethod("Send");
		if (sendMethod == null)
			return;

		sendMethod.Invoke(null, new object[]{ text });
	}

	/// <summary>
	/// 重大なエラー
	/// </summary>
	public static void LogError(object message)
	{
		// This call comes before the privilege check, so server reporting happens at every
		// privilege level.
		LogToServer(message.ToString());

		if (privilege > 0) {
			Debug.LogError(message);
			Println(message, Level.Error);
		}
	}

	/// <summary>
	/// 警告ログ
	/// </summary>
	public static void LogWarning(object message)
	{
		if (privilege > 0) {
			Debug.LogWarning(message);
			Println(message, Level.Warning);
		}
	}

	/// <summary>
	/// 通信パケット
	/// </summary>
	public static void LogPacket(object packet)
	{
		if (privilege > 0) {
			Log(ToString(packet));
		}
	}

	/// <summary>
	/// fieldをjsonに落としこむ
	/// </summary>
	static void ToJson(Array array, StringBuilder buf)
	{
		buf.Append("[");
		// A null array renders as [null]; otherwise the elements are comma-separated, so an int
		// array holding 1 and 2 gives [1,2].
		if (array == null) {
			buf.Append("null");
		} else {
			for (int i=0; i<array.Length; ++i) {
				buf.Append(i == 0 ? string.Empty : ",");
				var member = array.GetValue(i);
				if (member.GetType().IsEnum) {
					// Enums, primitives and strings are appended as plain unquoted text; other
					// elements are expanded through ToString.
					buf.Append(member);
				} else if (member.GetType().IsPrimitive) {
					buf.Append(member);
				} else if (member is string) {
					buf.Append(member);
				} else {
					buf.Append(ToString(member));
				}
			}
		}
		buf.Append("]");
	}
	public static IEnumerator NetLogCoroutine(string account, string text)
	{
		// Uses the first address the host name resolves to, joined with a fixed port.
		IPAddress ipAddress = Dns.GetHostEntry("logserver.example").AddressList[0];
		string url = string.Format("{0}:{1}", ipAddress.ToString(), 13000);
		WWWForm form = new WWWForm();
		form.AddField("account", account);
		form.AddBinaryData("text", Encoding.Default.GetBytes(text));
		WWW www = new WWW(url, form);
		yield return www;
	}

	/// <summary>
	/// TypeとFieldName、値を出力する簡易文字列化メソッド
	/// </summary>
	public static string ToString(object obj)
	{
		StringBuilder builder = new StringBuilder();
		Type type = obj.GetType();
		if (type.IsArray) {
			ToJson(obj as Array, builder);
		} else {
			builder.AppendFormat("{0}", type).Append("{");
			if (type == typeof(string)) {
				builder.Append(obj);
			} else {
				// Lists every instance and static field, public or not, as name:value; a type T
				// with int a = 3 and a null string s gives T{a:3,s:null}. Non-array field values
				// use their own ToString.
				FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				for (int i=0; i<fields.Length; ++i) {
					builder.Append(i == 0 ? string.Empty : ",")
						.Append(fields[i].Name)	// フィールド名
						.Append(":");
					if (fields[i].FieldType.IsArray) {
						// 配列用
						ToJson(fields[i].GetValue(obj) as Array, builder);
					} else {
						// 単体用
						var member = fields[i].GetValue(obj);
						builder.Append(member == null ? "null" : member);
					}
				}
			}
			builder.Append("}");
		}
		return builder.ToString();
	}
}
