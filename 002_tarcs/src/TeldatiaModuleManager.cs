/*
 * Keeps a process-wide table of module components keyed by name, each on its own GameObject under
 * one manager root. CreateInstance must run before Instance is used. Messages are delivered by
 * TeldatiaThread coroutines that call MessageHandle on the named module if it is still registered
 * when the coroutine body runs.
 */
using System.Collections;
using UnityEngine;

public class TeldatiaModuleManager {
	private static GameObject mModuleManager;
	private Hashtable m_Module = new Hashtable();
	public const int Equel = (int)NET_LOGIC_MESSAGE.MSG_PACK_RESPONSE_TO_CLIENT; // a command's request and reply, for its response module
	private TeldatiaModuleManager() {
		mModuleManager = new GameObject(typeof(TeldatiaModuleManager).Name);
	}


	static TeldatiaModuleManager m_Instance = null;

	public static void CreateInstance() {
		// Also rebuilds when the root is gone, because Unity's == null is true for destroyed
		// objects. The fresh instance starts with an empty table.
		if(m_Instance == null || mModuleManager == null) {
			m_Instance = new TeldatiaModuleManager();
		}
	}

	public static TeldatiaModuleManager Instance {
		get {
			return m_Instance;
		}
	}

	/// <summary>
	/// Only drops the reference. The root GameObject and its modules stay in the scene.
	/// </summary>
	public static void DestroyInstance() {
		if(m_Instance != null) {
			m_Instance = null;
		}
	}

	public T AddModule<T>() where T : TeldatiaModule {
		GameObject temp = new GameObject();
		// AddComponent runs before the duplicate check, so Awake still fires on a copy that is
		// then destroyed.
		TeldatiaModule comp = temp.AddComponent<T>() as TeldatiaModule;
		string ModuleName = comp.GetModuleName();

		// 已存在此模块则销毁新添加的脚本，返回原有模块
		if(m_Module.ContainsKey(ModuleName)) {
			GameObject.Destroy(temp);
			return (T)m_Module[ModuleName];
		}

		temp.name = ModuleName;
		// The module lives under the manager's root. DontDestroyOnLoad keeps root objects only, so
		// the modules go with the scene and CreateInstance then makes a new root.
		temp.transform.parent = mModuleManager.transform;
		GameObject.DontDestroyOnLoad(temp);

		m_Module.Add( ModuleName, comp );
		return comp as T;
	}

	public TeldatiaModule FindModule(string iName) {
		if(m_Module.ContainsKey(iName)) {
			return m_Module[iName] as TeldatiaModule;
		}

		return null;
	}

	public T FindModule<T>() where T : TeldatiaModule {
		string name = typeof(T).Name;
		return FindModule(name) as T;
	}

	public bool RemoveModule(string iName) {
		if(!m_Module.ContainsKey(iName)) {
			return false;
		}

		TeldatiaModule mod = m_Module[iName] as TeldatiaModule;

		m_Module.Remove(iName);
		// Unity defers Destroy to the end of the frame, so mod.gameObject can still be read on the
		// next line.
		GameObject.Destroy(mod);
		GameObject.Destroy(mod.gameObject);

		return true;
	}

	public bool RemoveModule<T>() {
		string name = typeof(T).Name;
		return RemoveModule(name);
	}

	public Hashtable GetAllModule() {
		return m_Module;
	}

	public void SendMessage( string iModuleName, string iSender, int iMsgCode, params object[] iObject ) {
		TeldatiaThread.Start(this.SendMessageToQueue(iModuleName, iSender, iMsgCode, iObject));
	}

	public void SendMessage( string iSender, int iMsgCode, params object[] iObject ) {
		// Starts one coroutine per registered module, including the sender, in the hashtable's
		// unspecified order.
		foreach( DictionaryEntry ModuleName in m_Module ) {
			TeldatiaThread.Start(this.SendMessageToQueue(ModuleName.Key.ToString(), iSender, iMsgCode, iObject));
		}
	}

	/// <summary>
	/// Delivery happens before the first yield, so a module removed before then receives nothing.
	/// </summary>
	IEnumerator SendMessageToQueue( string iModuleName, string iSender, int iMsgCode, params object[] iObject ) {
		if(m_Module.ContainsKey(iModuleName)) {
			( m_Module[iModuleName] as TeldatiaModule ).MessageHandle(iMsgCode, iSender, iObject);
		}

		yield return null;
	}

}
