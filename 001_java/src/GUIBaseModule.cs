/*
 * Base class for GUI modules, holding the data center, command system and safe module they work
 * through. AddModule<T> creates a module through TeldatiaModuleManager and hands it this module's
 * three references, so parent and child share the same data center, command system and safe
 * module.
 */
using UnityEngine;
/// <summary>
/// 在遊戲內控制介面變化的基底類別模組。
/// </summary>
public abstract class GUIBaseModule : TeldatiaModule
{
    private IDataForGUI mDataCenter;

    //==========================================================================================	
    public IDataForGUI dataCenter
    {
        get { return mDataCenter; }
        set
        {
            // A null value is logged as an error but is still stored.
            if (value == null) TeldatiaDebug.LogError("DataCenter can't null");
            mDataCenter = value;
        }
    }
    //==========================================================================================	
    public ICommandSystem commandSystem { get; set; }
    //==========================================================================================	
    public ISafeModule safeModule { get; set; }
    //==========================================================================================	
    protected GUIBaseModule() { }
    protected GUIBaseModule AddModule<T>() where T : GUIBaseModule
    {
        GUIBaseModule module = TeldatiaModuleManager.Instance.AddModule<T>() as GUIBaseModule;
        if (module == null)
        {
            Debug.LogError("Module not found : " + typeof(T));
        }

        // References are copied once here; reassigning the parent's properties later does not
        // update the child.
        module.dataCenter = mDataCenter;
        module.commandSystem = commandSystem;
        module.safeModule = safeModule;
        return module;
    }

}
