// Stand-in for the Unity engine: Resources, TextAsset and AssetBundle, read from plain files.
//
// Resources.Load(path[, type]) looks in the folder Player.ResourcesRoot (the repo's Resources/) for <path>.<ext>:
//   .txt .xml .bytes .json .csv .html .htm .yaml  -> TextAsset (text: UTF-8, bytes: the file's bytes)
//   .prefab                                       -> GameObject built from the prefab file below (an asset: no Awake)
//   .png .jpg .jpeg .tga                          -> Texture2D of the image's size (PNG; pixels blank)
//   .wav .mp3 .ogg                                -> AudioClip (silent); .ttf .otf .fontsettings -> Font; .mat -> Material
//   .anim                                         -> AnimationClip (length and events, see AnimationClip.Read)
// Missing files give null, as in Unity. The same path gives the same object until Player.Reset.
//
// PREFAB FILE FORMAT (<path>.prefab, UTF-8). One statement a line; nesting by indentation (spaces or tabs, a tab
// counts 4); blank lines and lines starting with '#' are skipped.
//   object <name>                 a GameObject: the first line (the root, at indentation 0), or a child of the
//                                 object whose block it is indented under. The name is the rest of the line.
//     active false                (optional) activeSelf; default true
//     tag <tag>                   (optional) e.g. MainCamera
//     layer <number or name>      (optional)
//     position <x y z>            (optional) local position; also: rotation <x y z> (local Euler angles), scale <x y z>
//     component <ClassName>       adds a component: the class is looked up by name in the loaded assemblies
//                                 (namespace-qualified or plain). The lines indented under it set its members:
//       <member> = <value>        a field (any access level) or a settable property of the component
//       <member>[] = <value>      appends one item to an array or List<T> member (first use starts it empty)
//       <member>.<sub> = <value>  a member of a [Serializable] class or struct held in a field
//     object <childName>          a child (same statements, indented deeper)
// Values, by the member's type: string (the rest of the line; "..." with \" \\ \n \t escapes to keep spaces),
// numbers and bools (invariant culture), enums (member name or number), Vector2/3/4, Quaternion (x y z Euler or
// x y z w), Color (r g b [a]), Color32, Rect (x y w h): numbers separated by spaces or commas;
// UnityEngine.Object references:
//   null                          null
//   @                             the prefab's root; @a/b the object at path a/b under the root
//   @a/b:TypeName                 that object's component of the type (a GameObject, Transform or component member
//                                 otherwise gets the object, its transform or its first component of the member's type)
//   asset:<path>                  Resources.Load(path, member type) (null when absent)
//   new [name]                    a new blank asset of the member's type (Font, Material, Texture2D, AudioClip, ...)
//                                 or, for a [Serializable] class, a new instance (e.g. an array item: groupMs[] = new)
// Example:
//   object V_Login
//     component TeldatiaViewBase
//     component TeldatiaAdhesives
//       AdhesivesFunctionString = Evnenia_Login_All
//     object LoginBtn
//       component ButtonExternBase
//         command = Login
//     object Title
//       component TeldatiaUIText
//         textMember = "Hello world"
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] m_Bytes;
		private string m_Text;

		public TextAsset() { m_Bytes = new byte[0]; m_Text = ""; }
		public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = Encoding.UTF8.GetBytes(m_Text); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; m_Name = name; }

		public string text
		{
			get
			{
				if (m_Text == null)
				{
					int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
					m_Text = Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
				}
				return m_Text;
			}
		}

		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
		public override string ToString() { return text; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_Bundle;
		public AssetBundle assetBundle { get { return m_Bundle; } }
	}

	/// <summary>An asset bundle. Here a bundle is a folder of files in the Resources format (a "X.AssetBundle" folder
	/// reached through WWW("file://...")); a bundle made from bytes holds nothing.</summary>
	public sealed class AssetBundle : Object
	{
		internal string m_Folder;
		private readonly Dictionary<string, Object> m_Cache = new Dictionary<string, Object>();

		internal AssetBundle(string folder) { m_Folder = folder; }

		public Object mainAsset { get { return null; } }

		public bool Contains(string name)
		{
			return m_Folder != null && name != null && AssetFiles.FindFile(m_Folder, name, typeof(Object)) != null;
		}

		public Object Load(string name) { return LoadAsset(name, typeof(Object)); }
		public Object Load(string name, Type type) { return LoadAsset(name, type); }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

		public Object LoadAsset(string name, Type type)
		{
			if (m_Folder == null || name == null) return null;
			return AssetFiles.Load(m_Folder, name, type ?? typeof(Object), m_Cache);
		}

		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { m_Asset = LoadAsset(name, type) }; }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
		public Object[] LoadAll() { return LoadAll(typeof(Object)); }

		public Object[] LoadAll(Type type)
		{
			var l = new List<Object>();
			if (m_Folder == null || !Directory.Exists(m_Folder)) return l.ToArray();
			foreach (string f in Directory.GetFiles(m_Folder))
			{
				Object o = LoadAsset(Path.GetFileNameWithoutExtension(f), type);
				if (o != null && !l.Contains(o)) l.Add(o);
			}
			return l.ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_Cache.Values) if (!ReferenceEquals(o, null)) o.m_Destroyed = true;
			m_Cache.Clear();
			m_Folder = null;
			m_Destroyed = true;
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { m_Bundle = new AssetBundle(null) }; }
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(null); }
		public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle(null); }
		public static AssetBundle CreateFromFile(string path) { return Directory.Exists(path) ? new AssetBundle(path) : null; }
		public static AssetBundle LoadFromFile(string path) { return CreateFromFile(path); }
	}

	public sealed class Resources
	{
		private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		internal static void ClearCache() { lock (s_Cache) s_Cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			lock (s_Cache) return AssetFiles.Load(Player.ResourcesRoot, path, systemTypeInstance ?? typeof(Object), s_Cache);
		}

		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { m_Asset = Load(path) }; }
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { m_Asset = Load(path, type) }; }

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var l = new List<Object>();
			string dir = Path.Combine(Player.ResourcesRoot, (path ?? "").Trim('/'));
			if (!Directory.Exists(dir)) return l.ToArray();
			foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(Player.ResourcesRoot, f).Replace('\\', '/');
				rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
				Object o = Load(rel, systemTypeInstance);
				if (o != null && !l.Contains(o)) l.Add(o);
			}
			return l.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object assetToUnload) { }
		public static Object GetBuiltinResource(Type type, string path) { return AssetFiles.NewBlank(type, path); }
	}

	/// <summary>Loads assets from plain files (Resources and folder bundles).</summary>
	internal static class AssetFiles
	{
		private static readonly string[] TextExt = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml" };
		private static readonly string[] PrefabExt = { ".prefab" };
		private static readonly string[] TextureExt = { ".png", ".jpg", ".jpeg", ".tga" };
		private static readonly string[] AudioExt = { ".wav", ".mp3", ".ogg" };
		private static readonly string[] FontExt = { ".ttf", ".otf", ".fontsettings" };
		private static readonly string[] MaterialExt = { ".mat" };
		private static readonly string[] AnimExt = { ".anim" };

		private static IEnumerable<string[]> ExtensionsFor(Type type)
		{
			if (type == typeof(TextAsset)) { yield return TextExt; yield break; }
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) { yield return PrefabExt; yield break; }
			if (typeof(Texture).IsAssignableFrom(type)) { yield return TextureExt; yield break; }
			if (type == typeof(AudioClip)) { yield return AudioExt; yield break; }
			if (type == typeof(Font)) { yield return FontExt; yield break; }
			if (type == typeof(Material)) { yield return MaterialExt; yield break; }
			if (type == typeof(AnimationClip)) { yield return AnimExt; yield break; }
			yield return PrefabExt; yield return TextExt; yield return TextureExt; yield return AudioExt; yield return FontExt; yield return MaterialExt; yield return AnimExt;
		}

		internal static string FindFile(string root, string path, Type type)
		{
			if (string.IsNullOrEmpty(root) || string.IsNullOrEmpty(path)) return null;
			string rel = path.Replace('\\', '/').Trim('/');
			foreach (string[] exts in ExtensionsFor(type))
				foreach (string ext in exts)
				{
					string f = Path.Combine(root, rel + ext);
					if (File.Exists(f)) return f;
				}
			return null;
		}

		internal static Object Load(string root, string path, Type type, Dictionary<string, Object> cache)
		{
			string file = FindFile(root, path, type);
			if (file == null) return null;
			Object o;
			if (!cache.TryGetValue(file, out o) || ReferenceEquals(o, null) || o.m_Destroyed)
			{
				o = LoadFile(file);
				cache[file] = o;
			}
			if (ReferenceEquals(o, null)) return null;
			if (type.IsInstanceOfType(o)) return o;
			// A prefab asked for as one of its components.
			GameObject go = o as GameObject;
			if (!ReferenceEquals(go, null) && typeof(Component).IsAssignableFrom(type)) return go.GetComponentRaw(type);
			return null;
		}

		private static Object LoadFile(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(file);
			if (Array.IndexOf(PrefabExt, ext) >= 0) return PrefabReader.Read(file, name);
			if (Array.IndexOf(TextExt, ext) >= 0) return new TextAsset(File.ReadAllBytes(file), name);
			if (Array.IndexOf(TextureExt, ext) >= 0)
			{
				var t = new Texture2D(0, 0) { m_Name = name };
				t.LoadImage(File.ReadAllBytes(file));
				return t;
			}
			if (Array.IndexOf(AudioExt, ext) >= 0) return new AudioClip { m_Name = name };
			if (Array.IndexOf(FontExt, ext) >= 0) return new Font(name);
			if (Array.IndexOf(MaterialExt, ext) >= 0) return new Material(Shader.Find("Diffuse")) { m_Name = name };
			if (Array.IndexOf(AnimExt, ext) >= 0) return AnimationClip.Read(file, name);
			return null;
		}

		/// <summary>A blank object of an asset type (no art here).</summary>
		internal static Object NewBlank(Type type, string name)
		{
			if (type == null || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
			Object o;
			if (type == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(0, 0);
			else if (type == typeof(Shader)) return Shader.Find(name ?? "Diffuse");
			else
			{
				try { o = (Object)Activator.CreateInstance(type, true); }
				catch (Exception) { return null; }
			}
			if (name != null) o.m_Name = name;
			return o;
		}
	}

	/// <summary>Builds a GameObject tree (an asset: no lifecycle) from a prefab file; format at the top of this file.</summary>
	internal static class PrefabReader
	{
		private sealed class Line
		{
			internal int Indent;
			internal string Text;
			internal int Number;
		}

		private sealed class Pending
		{
			internal object Target;
			internal string Member;
			internal string Value;
			internal bool Append;
			internal int Number;
		}

		private static string s_File;

		internal static GameObject Read(string file, string assetName)
		{
			var lines = new List<Line>();
			int n = 0;
			foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
			{
				n++;
				string t = raw.TrimEnd();
				if (t.Trim().Length == 0 || t.TrimStart().StartsWith("#")) continue;
				int indent = 0, i = 0;
				for (; i < t.Length && (t[i] == ' ' || t[i] == '\t'); i++) indent += t[i] == '\t' ? 4 : 1;
				lines.Add(new Line { Indent = indent, Text = t.Substring(i), Number = n });
			}
			s_File = file;
			if (lines.Count == 0 || !lines[0].Text.StartsWith("object"))
			{
				Debug.LogError("Prefab " + file + ": the first statement must be 'object <name>'");
				return null;
			}
			var pending = new List<Pending>();
			int pos = 0;
			GameObject root = ReadObject(lines, ref pos, null, pending);
			foreach (Pending p in pending) Assign(root, p);
			if (root.m_Name.Length == 0) root.m_Name = assetName;
			return root;
		}

		private static string Keyword(string text, out string rest)
		{
			int sp = text.IndexOfAny(new[] { ' ', '\t' });
			if (sp < 0) { rest = ""; return text; }
			rest = text.Substring(sp + 1).Trim();
			return text.Substring(0, sp);
		}

		private static GameObject ReadObject(List<Line> lines, ref int pos, Transform parent, List<Pending> pending)
		{
			Line head = lines[pos++];
			string name;
			Keyword(head.Text, out name);
			GameObject go = GameObject.CreateDetached(Unquote(name));
			if (!ReferenceEquals(parent, null)) go.transform.AttachTo(parent);
			while (pos < lines.Count && lines[pos].Indent > head.Indent)
			{
				Line l = lines[pos];
				string rest;
				string kw = Keyword(l.Text, out rest);
				switch (kw)
				{
					case "object": ReadObject(lines, ref pos, go.transform, pending); continue;
					case "active": go.m_ActiveSelf = !string.Equals(rest, "false", StringComparison.OrdinalIgnoreCase) && rest != "0"; break;
					case "tag": go.m_Tag = rest; break;
					case "layer":
						int layer;
						go.m_Layer = int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out layer) ? layer : LayerMask.NameToLayer(rest);
						break;
					case "position": go.transform.m_LocalPosition = (Vector3)ParseValue(typeof(Vector3), rest, null, l.Number); break;
					case "rotation": go.transform.m_LocalRotation = Quaternion.Euler((Vector3)ParseValue(typeof(Vector3), rest, null, l.Number)); break;
					case "scale": go.transform.m_LocalScale = (Vector3)ParseValue(typeof(Vector3), rest, null, l.Number); break;
					case "component":
					{
						pos++;
						Type t = TypeLookup.Find(rest);
						Component c = null;
						if (t == null || !typeof(Component).IsAssignableFrom(t)) Warn(l.Number, "no component class '" + rest + "'");
						else if (t == typeof(Transform)) c = go.transform;
						else c = go.CreateComponentNoLifecycle(t);
						while (pos < lines.Count && lines[pos].Indent > l.Indent)
						{
							Line m = lines[pos++];
							if (c == null) continue;
							int eq = m.Text.IndexOf('=');
							if (eq < 0) { Warn(m.Number, "expected '<member> = <value>'"); continue; }
							string member = m.Text.Substring(0, eq).Trim();
							string value = m.Text.Substring(eq + 1).Trim();
							bool append = member.EndsWith("[]");
							if (append) member = member.Substring(0, member.Length - 2).Trim();
							pending.Add(new Pending { Target = c, Member = member, Value = value, Append = append, Number = m.Number });
						}
						continue;
					}
					default: Warn(l.Number, "unknown statement '" + kw + "'"); break;
				}
				pos++;
			}
			return go;
		}

		private static void Warn(int line, string message)
		{
			Debug.LogWarning("Prefab " + s_File + ":" + line + ": " + message);
		}

		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static FieldInfo FindField(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			return null;
		}

		private static PropertyInfo FindProperty(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) return p;
			}
			return null;
		}

		private static void Assign(GameObject root, Pending p)
		{
			string[] path = p.Member.Split('.');
			try
			{
				SetPath(root, p.Target, path, 0, p);
			}
			catch (Exception e)
			{
				Warn(p.Number, "can't set " + p.Member + ": " + e.Message);
			}
		}

		private static void SetPath(GameObject root, object target, string[] path, int index, Pending p)
		{
			Type t = target.GetType();
			FieldInfo f = FindField(t, path[index]);
			PropertyInfo prop = f == null ? FindProperty(t, path[index]) : null;
			if (f == null && prop == null) { Warn(p.Number, t.Name + " has no member '" + path[index] + "'"); return; }
			Type mt = f != null ? f.FieldType : prop.PropertyType;
			object current = f != null ? f.GetValue(target) : (prop.CanRead ? prop.GetValue(target) : null);
			object value;
			if (index < path.Length - 1)
			{
				if (current == null) current = Activator.CreateInstance(mt, true);
				SetPath(root, current, path, index + 1, p);
				value = current;
			}
			else if (p.Append)
			{
				Type elem = mt.IsArray ? mt.GetElementType() : mt.IsGenericType ? mt.GetGenericArguments()[0] : null;
				if (elem == null) { Warn(p.Number, path[index] + " is not an array or list"); return; }
				object item = ParseValue(elem, p.Value, root, p.Number);
				if (mt.IsArray)
				{
					Array old = current as Array;
					if (old == null || !IsStarted(target, path[index])) old = Array.CreateInstance(elem, 0);
					Array grown = Array.CreateInstance(elem, old.Length + 1);
					Array.Copy(old, grown, old.Length);
					grown.SetValue(item, old.Length);
					value = grown;
				}
				else
				{
					IList list = current as IList;
					if (list == null || !IsStarted(target, path[index])) list = (IList)Activator.CreateInstance(mt);
					list.Add(item);
					value = list;
				}
				MarkStarted(target, path[index]);
			}
			else value = ParseValue(mt, p.Value, root, p.Number);
			if (f != null) f.SetValue(target, value); else prop.SetValue(target, value);
		}

		// Appending starts from an empty collection, not from the constructor's default items.
		private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>> s_Started = new System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>>();
		private static bool IsStarted(object target, string member) { HashSet<string> s; return s_Started.TryGetValue(target, out s) && s.Contains(member); }
		private static void MarkStarted(object target, string member) { s_Started.GetOrCreateValue(target).Add(member); }

		private static string Unquote(string s)
		{
			if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"') return s;
			var sb = new StringBuilder();
			for (int i = 1; i < s.Length - 1; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length - 1)
				{
					char e = s[++i];
					sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e == 'r' ? '\r' : e);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		private static float[] Numbers(string s)
		{
			string[] parts = s.Split(new[] { ' ', ',', '\t', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
			float[] r = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) r[i] = float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
			return r;
		}

		private static float At(float[] a, int i, float dflt) { return i < a.Length ? a[i] : dflt; }

		internal static object ParseValue(Type type, string text, GameObject root, int line)
		{
			if (type == typeof(string)) return Unquote(text);
			if (type == typeof(bool)) return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
			if (type.IsEnum)
			{
				long num;
				if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out num)) return System.Enum.ToObject(type, num);
				return System.Enum.Parse(type, text.Replace('|', ','), true);
			}
			if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			if (type == typeof(Vector2)) { float[] a = Numbers(text); return new Vector2(At(a, 0, 0f), At(a, 1, 0f)); }
			if (type == typeof(Vector3)) { float[] a = Numbers(text); return new Vector3(At(a, 0, 0f), At(a, 1, 0f), At(a, 2, 0f)); }
			if (type == typeof(Vector4)) { float[] a = Numbers(text); return new Vector4(At(a, 0, 0f), At(a, 1, 0f), At(a, 2, 0f), At(a, 3, 0f)); }
			if (type == typeof(Quaternion))
			{
				float[] a = Numbers(text);
				return a.Length >= 4 ? new Quaternion(a[0], a[1], a[2], a[3]) : Quaternion.Euler(At(a, 0, 0f), At(a, 1, 0f), At(a, 2, 0f));
			}
			if (type == typeof(Color)) { float[] a = Numbers(text); return new Color(At(a, 0, 0f), At(a, 1, 0f), At(a, 2, 0f), At(a, 3, 1f)); }
			if (type == typeof(Color32)) { float[] a = Numbers(text); return new Color32((byte)At(a, 0, 0f), (byte)At(a, 1, 0f), (byte)At(a, 2, 0f), (byte)At(a, 3, 255f)); }
			if (type == typeof(Rect)) { float[] a = Numbers(text); return new Rect(At(a, 0, 0f), At(a, 1, 0f), At(a, 2, 0f), At(a, 3, 0f)); }
			if (typeof(Object).IsAssignableFrom(type)) return ParseReference(type, text, root, line);
			if (text == "null") return null;
			if (text == "new" && type.IsSerializable && !type.IsPrimitive) return Activator.CreateInstance(type, true);
			return Convert.ChangeType(Unquote(text), type, CultureInfo.InvariantCulture);
		}

		private static Object ParseReference(Type type, string text, GameObject root, int line)
		{
			if (text == "null" || text.Length == 0) return null;
			if (text.StartsWith("asset:")) return Resources.Load(text.Substring(6).Trim(), type);
			if (text == "new" || text.StartsWith("new "))
				return AssetFiles.NewBlank(type, text.Length > 4 ? Unquote(text.Substring(4).Trim()) : null);
			if (!text.StartsWith("@") || root == null) { Warn(line, "expected null, @path, asset:<path> or new, got '" + text + "'"); return null; }
			string path = text.Substring(1);
			string typeName = null;
			int colon = path.IndexOf(':');
			if (colon >= 0) { typeName = path.Substring(colon + 1).Trim(); path = path.Substring(0, colon); }
			Transform t = path.Trim('/').Length == 0 ? root.transform : root.transform.Find(path.Trim('/'));
			if (ReferenceEquals(t, null)) { Warn(line, "no object at path '" + path + "'"); return null; }
			if (typeName != null)
			{
				Type ct = TypeLookup.Find(typeName);
				Component c = ct == null ? null : t.m_GameObject.GetComponentRaw(ct);
				if (c == null) Warn(line, "no component " + typeName + " at '" + path + "'");
				return c;
			}
			if (type == typeof(GameObject) || type == typeof(Object)) return t.m_GameObject;
			if (type == typeof(Transform)) return t;
			if (typeof(Component).IsAssignableFrom(type)) return t.m_GameObject.GetComponentRaw(type);
			return null;
		}
	}
}
