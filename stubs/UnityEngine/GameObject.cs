// Stand-in for the Unity engine: GameObject, a named node of the scene tree holding components,
// with activation, lookup by name, path and tag, component lookup by type and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal int m_Layer;
		internal bool m_DontDestroyOnLoad;
		/// <summary>True for objects outside the scene (loaded prefabs, clones under construction): no lifecycle, not found.</summary>
		internal bool m_IsAsset;
		internal bool m_InScene;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		private GameObject(string name, bool asset)
		{
			m_Name = name ?? "";
			m_IsAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset) Scene.Register(this);
		}

		/// <summary>A GameObject outside the scene (prefab asset or a clone being built).</summary>
		internal static GameObject CreateDetached(string name) { return new GameObject(name, true); }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		/// <summary>
		/// Any string is stored as the tag, including one never defined as a tag. Unity instead
		/// throws when a tag is not in the project's tag list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }
		/// <summary>
		/// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for anything
		/// else.
		/// </summary>
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		public bool isStatic { get; set; }

		// ---- activation -----------------------------------------------------------------------

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_IsAsset || m_Destroyed) return false;
				for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			Lifecycle.ChangeActivation(this, () => m_ActiveSelf = value);
		}

		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		[Obsolete("gameObject.SetActiveRecursively() is obsolete. Use GameObject.SetActive(), which is now inherited by children.")]
		public void SetActiveRecursively(bool state)
		{
			Lifecycle.ChangeActivation(this, () => SetSelfRecursive(m_Transform, state));
		}

		private static void SetSelfRecursive(Transform t, bool state)
		{
			t.m_GameObject.m_ActiveSelf = state;
			foreach (Transform c in t.m_Children) SetSelfRecursive(c, state);
		}

		// ---- components -----------------------------------------------------------------------

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: cannot add " + componentType + " to " + name);
				return null;
			}
			if (componentType == typeof(Transform)) return m_Transform;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && ReferenceEquals(GetComponentRaw(req), null)) AddComponent(req);
			}
			Component c = CreateComponentNoLifecycle(componentType);
			MonoBehaviour mb = c as MonoBehaviour;
			if (!ReferenceEquals(mb, null) && activeInHierarchy) Lifecycle.Activate(mb);
			return c;
		}

		[Obsolete("GameObject.AddComponent with string argument has been deprecated. Use GameObject.AddComponent<T>() instead.")]
		public Component AddComponent(string className)
		{
			Type t = TypeLookup.Find(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		[ThreadStatic] internal static GameObject s_Constructing;

		internal Component CreateComponentNoLifecycle(Type componentType)
		{
			GameObject prev = s_Constructing;
			s_Constructing = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(componentType, true);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
			finally { s_Constructing = prev; }
			c.m_GameObject = this;
			m_Components.Add(c);
			if (!m_IsAsset) Scene.RegisterComponent(c);
			return c;
		}

		internal Component GetComponentRaw(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponentRaw(typeof(T)); }

		public Component GetComponent(Type type) { return GetComponentRaw(type); }

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() { return ListOf<T>(Collect(typeof(T), false, true)); }

		public Component[] GetComponents(Type type) { return (Component[])ArrayOf(type, Collect(type, false, true)); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> l = Collect(type, true, includeInactive);
			return l.Count > 0 ? l[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return ListOf<T>(Collect(typeof(T), true, false)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return ListOf<T>(Collect(typeof(T), true, includeInactive)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return (Component[])ArrayOf(type, Collect(type, true, includeInactive)); }

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy && !m_IsAsset) continue;
				Component c = t.m_GameObject.GetComponentRaw(type);
				if (!ReferenceEquals(c, null)) return c;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var l = new List<Component>();
			for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy && !m_IsAsset) continue;
				foreach (Component c in t.m_GameObject.m_Components)
					if (!c.m_Destroyed && c is T) l.Add(c);
			}
			return ListOf<T>(l);
		}

		/// <summary>This object's (and with children, its subtree's, depth-first) components of the type.</summary>
		internal List<Component> Collect(Type type, bool children, bool includeInactive)
		{
			var result = new List<Component>();
			CollectInto(m_Transform, type, children, includeInactive, result);
			return result;
		}

		private static void CollectInto(Transform t, Type type, bool children, bool includeInactive, List<Component> result)
		{
			GameObject go = t.m_GameObject;
			if (!includeInactive && !go.m_IsAsset && !go.activeInHierarchy) return;
			if (!includeInactive && go.m_IsAsset && !go.m_ActiveSelf) return;
			foreach (Component c in go.m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
			if (!children) return;
			foreach (Transform child in t.m_Children.ToArray())
				if (!child.m_Destroyed) CollectInto(child, type, true, includeInactive, result);
		}

		private static T[] ListOf<T>(List<Component> l)
		{
			T[] a = new T[l.Count];
			for (int i = 0; i < l.Count; i++) a[i] = (T)(object)l[i];
			return a;
		}

		private static Array ArrayOf(Type type, List<Component> l)
		{
			Type elem = typeof(Component).IsAssignableFrom(type) ? type : typeof(Component);
			Array a = Array.CreateInstance(elem, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return a;
		}

		// ---- messages -------------------------------------------------------------------------

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
				received |= Messages.SendToObject(t.m_GameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = Broadcast(m_Transform, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		private static bool Broadcast(Transform t, string methodName, object parameter)
		{
			bool received = Messages.SendToObject(t.m_GameObject, methodName, parameter);
			foreach (Transform c in t.m_Children.ToArray())
				if (!c.m_Destroyed) received |= Broadcast(c, methodName, parameter);
			return received;
		}

		// ---- finding --------------------------------------------------------------------------

		/// <summary>An active GameObject by name, or by path ("a/b", "/root/child").</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') >= 0)
			{
				bool rooted = name.StartsWith("/");
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				string rest = slash < 0 ? null : path.Substring(slash + 1);
				foreach (GameObject go in Scene.LiveObjects())
				{
					if (rooted && !ReferenceEquals(go.m_Transform.m_Parent, null)) continue;
					if (go.m_Name != first || !go.activeInHierarchy) continue;
					if (rest == null) return go;
					Transform t = go.m_Transform.Find(rest);
					if (!ReferenceEquals(t, null) && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
				}
				return null;
			}
			foreach (GameObject go in Scene.LiveObjects())
				if (go.m_Name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that was never defined finds nothing here and gives null. Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Scene.LiveObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (GameObject go in Scene.LiveObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			// The mesh filter gets a new Mesh that only carries the primitive's name, in place of
			// Unity's shared built-in primitive mesh.
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
			go.AddComponent<MeshRenderer>();
			switch (type)
			{
				case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
				case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
				case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
				case PrimitiveType.Quad: case PrimitiveType.Plane: go.AddComponent<MeshCollider>(); break;
				default: go.AddComponent<BoxCollider>(); break;
			}
			return go;
		}

		// ---- Unity 4 shortcuts ----------------------------------------------------------------

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	/// <summary>Finds a class by name in the loaded assemblies (AddComponent(string), prefab files).</summary>
	internal static class TypeLookup
	{
		private static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

		internal static Type Find(string className)
		{
			if (string.IsNullOrEmpty(className)) return null;
			lock (s_Cache)
			{
				Type t;
				if (s_Cache.TryGetValue(className, out t)) return t;
				t = Type.GetType(className, false);
				if (t == null)
				{
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						t = a.GetType(className, false);
						if (t != null) break;
					}
				}
				if (t == null)
				{
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						Type[] types;
						try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
						foreach (Type c in types)
							if (c != null && c.Name == className && typeof(Component).IsAssignableFrom(c)) { t = c; break; }
						if (t != null) break;
					}
				}
				if (t != null) s_Cache[className] = t;
				return t;
			}
		}
	}
}
