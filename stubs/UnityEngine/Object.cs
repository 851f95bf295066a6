// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object, with Unity's "destroyed equals null",
// Instantiate (deep copy of a GameObject tree and its components' serialized fields), Destroy and the Find functions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int s_NextInstanceID;

		internal bool m_Destroyed;
		internal string m_Name = "";
		internal int m_InstanceID;

		public Object()
		{
			m_InstanceID = NewInstanceID();
		}

		internal static int NewInstanceID() { return System.Threading.Interlocked.Increment(ref s_NextInstanceID); }

		public string name
		{
			get { return GetNameInternal(); }
			set { SetNameInternal(value); }
		}

		internal virtual string GetNameInternal() { return m_Name; }
		internal virtual void SetNameInternal(string value) { m_Name = value ?? ""; }

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return m_InstanceID; }

		public override int GetHashCode() { return m_InstanceID; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return CompareBaseObjects(this, (Object)other);
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		private static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

		private static bool CompareBaseObjects(Object lhs, Object rhs)
		{
			bool lhsNull = !IsAlive(lhs);
			bool rhsNull = !IsAlive(rhs);
			if (lhsNull && rhsNull) return true;
			if (lhsNull || rhsNull) return false;
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return IsAlive(exists); }

		// ---- creation -------------------------------------------------------------------------

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, null, false, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			Object o = Cloner.Clone(original, null, false, position, rotation);
			Transform t = Cloner.TransformOf(o);
			if (t != null) t.SetParent(parent, true);
			return o;
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Cloner.Clone(original, parent, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, position, rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, false, null, null);
		}

		// ---- destruction ----------------------------------------------------------------------

		/// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			Scene.ScheduleDestroy(obj, t);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		[Obsolete("use Object.Destroy instead.")]
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		[Obsolete("use Object.Destroy instead.")]
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		/// <summary>
		/// allowDestroyingAssets is ignored here, so an asset is destroyed either way. Unity
		/// refuses to destroy an asset unless the argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (ReferenceEquals(obj, null)) return;
			Scene.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = Cloner.TransformOf(target);
			// As in Unity: only a root object is kept (with its children); for a child it only warns.
			if (t != null && ReferenceEquals(t.m_Parent, null)) t.gameObject.m_DontDestroyOnLoad = true;
			else if (t != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
		}

		// ---- finding --------------------------------------------------------------------------

		/// <summary>All live objects of the type on active GameObjects; the array's runtime type is type[].</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Scene.FindObjects(type);
			Type elem = typeof(Object).IsAssignableFrom(type) ? type : typeof(Object);
			Array arr = Array.CreateInstance(elem, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = Scene.FindObjects(typeof(T));
			T[] arr = new T[found.Count];
			for (int i = 0; i < found.Count; i++) arr[i] = (T)found[i];
			return arr;
		}

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = Scene.FindObjects(type);
			return found.Count > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	/// <summary>Instantiate: deep copy of a GameObject tree, its components and their serialized fields.</summary>
	internal static class Cloner
	{
		internal static Transform TransformOf(Object o)
		{
			GameObject go = o as GameObject;
			if (!ReferenceEquals(go, null)) return go.transform;
			Component c = o as Component;
			if (!ReferenceEquals(c, null) && !ReferenceEquals(c.m_GameObject, null)) return c.m_GameObject.transform;
			return null;
		}

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (ReferenceEquals(srcGo, null) && !ReferenceEquals(srcComp, null)) srcGo = srcComp.m_GameObject;
			if (ReferenceEquals(srcGo, null))
			{
				// A plain asset (Material, Mesh, ...): a member-wise copy.
				Object copy = (Object)CloneAsset(original);
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var newObjects = new List<GameObject>();
			GameObject root = CopyTree(srcGo, null, map, newObjects);
			foreach (GameObject go in newObjects)
			{
				GameObject src = (GameObject)FindKey(map, go);
				for (int i = 0; i < go.m_Components.Count; i++)
				{
					Component from = src.m_Components[i];
					Component to = go.m_Components[i];
					if (from is Transform) continue;
					CopyFields(from, to, map);
				}
			}
			root.m_Name = srcGo.name + "(Clone)";
			Transform rt = root.transform;
			if (!ReferenceEquals(parent, null))
			{
				if (worldSpace) { rt.SetParent(parent, false); rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
				else rt.SetParent(parent, false);
			}
			else
			{
				rt.localPosition = srcGo.transform.position;
				rt.localRotation = srcGo.transform.rotation;
				rt.localScale = srcGo.transform.localScale;
			}
			if (position.HasValue) rt.position = position.Value;
			if (rotation.HasValue) rt.rotation = rotation.Value;

			// The clone joins the scene: Awake/OnEnable as for new objects.
			foreach (GameObject go in newObjects) go.m_IsAsset = false;
			foreach (GameObject go in newObjects) Scene.Register(go);
			foreach (GameObject go in newObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && !mb.m_Destroyed) Lifecycle.Activate(mb);
				}
			}
			return ReferenceEquals(srcComp, null) ? root : map[srcComp];
		}

		private static Object FindKey(Dictionary<Object, Object> map, Object value)
		{
			foreach (var kv in map) if (ReferenceEquals(kv.Value, value)) return kv.Key;
			return null;
		}

		private static GameObject CopyTree(GameObject src, Transform newParent, Dictionary<Object, Object> map, List<GameObject> created)
		{
			GameObject go = GameObject.CreateDetached(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Tag = src.m_Tag;
			go.m_Layer = src.m_Layer;
			go.isStatic = src.isStatic;
			map[src] = go;
			map[src.transform] = go.transform;
			created.Add(go);
			Transform st = src.transform, nt = go.transform;
			nt.m_LocalPosition = st.m_LocalPosition;
			nt.m_LocalRotation = st.m_LocalRotation;
			nt.m_LocalScale = st.m_LocalScale;
			if (!ReferenceEquals(newParent, null)) nt.AttachTo(newParent);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = go.CreateComponentNoLifecycle(c.GetType());
				map[c] = nc;
			}
			foreach (Transform child in st.m_Children.ToArray())
				CopyTree(child.gameObject, nt, map, created);
			return go;
		}

		private static readonly Dictionary<Type, List<FieldInfo>> s_FieldCache = new Dictionary<Type, List<FieldInfo>>();

		private static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		/// <summary>Fields Unity serializes: public or [SerializeField], not static/const/readonly/[NonSerialized].
		/// The stand-in's own data-only components copy all their fields.</summary>
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			lock (s_FieldCache)
			{
				List<FieldInfo> list;
				if (s_FieldCache.TryGetValue(type, out list)) return list;
				list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
				{
					bool engineType = t.Assembly == typeof(Object).Assembly;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsLiteral || IsNonSerialized(f)) continue;
						if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						if (!engineType && !IsSerializableType(f.FieldType)) continue;
						list.Add(f);
					}
				}
				s_FieldCache[type] = list;
				return list;
			}
		}

		// [NonSerialized] / [Serializable] flags (the Is* properties are marked obsolete in .NET).
		private static bool IsNonSerialized(FieldInfo f) { return ((int)f.Attributes & 0x0080) != 0; }
		private static bool IsMarkedSerializable(Type t) { return ((int)t.Attributes & 0x2000) != 0; }

		private static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
			if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
			return IsMarkedSerializable(t) && !t.IsGenericType;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
			Behaviour bf = from as Behaviour;
			if (!ReferenceEquals(bf, null)) ((Behaviour)to).m_Enabled = bf.m_Enabled;
		}

		private static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || depth > 8) return value;
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), t.GetElementType(), map, depth + 1), i);
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object o in src) dst.Add(CopyValue(o, t.GetGenericArguments()[0], map, depth + 1));
				return dst;
			}
			if (t.IsValueType && !IsMarkedSerializable(t)) return value;
			if (!IsSerializableType(t)) return value;
			object copy = t.IsValueType ? value : CreateInstance(t);
			if (copy == null) return value;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsInitOnly || f.IsLiteral || IsNonSerialized(f)) continue;
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
			}
			return copy;
		}

		private static object CreateInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (Exception) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		private static object CloneAsset(Object original)
		{
			// The copy's reference fields still point at the original's objects. A cloned Material
			// here therefore shares its property dictionary with the original, so a change to one
			// shows in the other. Unity's Instantiate gives an independent copy.
			Object copy = (Object)s_MemberwiseClone.Invoke(original, null);
			copy.m_InstanceID = Object.NewInstanceID();
			return copy;
		}
	}
}
