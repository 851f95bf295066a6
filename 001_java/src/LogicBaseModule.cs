/*
 * Base for logic modules that share one data center, one command system and one safe module.
 * AddModule creates a child through the module manager and hands it the parent's three references
 * as they are at that moment. The parent's values must therefore be set before it adds children,
 * because later reassignments do not reach modules already added.
 */
using UnityEngine;

public abstract class LogicBaseModule : TeldatiaModule
{
    IDataForLogic mDataCenter = null;
    /// <summary>
    /// 改為property
    /// </summary>
    public IDataForLogic dataCenter {
        get {
            return   mDataCenter;
        }
        set {
            // A null value is logged as an error but is still stored.
            if (value == null) {
                Debug.LogError ("DataCenter can't null");
            }
            mDataCenter = value;
        }
    }
    public ICommandSystem commandSystem{ get; set; }
    public ISafeModule safeModule{ get; set; }

    protected LogicBaseModule AddModule<T> () where T : LogicBaseModule
    {
        var aLogicModule = TeldatiaModuleManager.Instance.AddModule<T> () as LogicBaseModule;
        if (aLogicModule == null) {
            Debug.LogError ("Module not found : " + typeof(T));
        }
        
        aLogicModule.dataCenter = dataCenter;
        aLogicModule.commandSystem = this.commandSystem;
        aLogicModule.safeModule = safeModule;
        
        return aLogicModule;
    }
}
