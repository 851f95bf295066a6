/*
 * Base component for modules held by the singleton module manager. Lookup, messaging and removal
 * all go through that manager's table, which is keyed by the module's type name. Subclasses
 * override MessageHandle to receive messages.
 */
using System;
using UnityEngine;

public abstract class TeldatiaModule : MonoBehaviour {
	protected TeldatiaModule() {
	}

	protected TeldatiaModule FindModule(string iModuleName) {
		return TeldatiaModuleManager.Instance.FindModule(iModuleName);
	}

	protected T FindModule<T>() where T : TeldatiaModule {
		// Returns null if no module is registered, but throws InvalidCastException if a module of
		// another type holds T's name.
		return (T)this.FindModule( typeof(T).Name );
	}
	protected void ModuleMessage( System.Type iModule, int iMsgCode, params object[] iObject ) {
		this.ModuleMessage (iModule.Name, iMsgCode, iObject);
	}

	protected void ModuleMessage( string iModuleName, int iMsgCode, params object[] iObject ) {
		TeldatiaModuleManager.Instance.SendMessage (iModuleName, this.GetType ().Name, iMsgCode, iObject);
	}

	/// <summary>
	/// Broadcasts to every registered module, this one included, with this type's name as the
	/// sender.
	/// </summary>
	protected void ModuleMessage( int iMsgCode, params object[] iObject ) {
		TeldatiaModuleManager.Instance.SendMessage (this.GetType ().Name, iMsgCode, iObject);
	}

	public virtual void MessageHandle(int iMsgCode, string iSender, params object[] iObject ) {
	}

	public virtual string GetModuleName() {
		return this.GetType().Name;
	}

	public virtual void removeSelfModule(){
		TeldatiaModuleManager.Instance.RemoveModule(GetModuleName());
	}
}
