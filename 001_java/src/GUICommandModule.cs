/*
 * Manages child UI modules through the module manager, forwards named commands to the command
 * system, and runs a delegate after a delay. The delay is a coroutine hosted on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUICommandModule : GUIBaseModule {

    public enum eGUICommandModule
    {
        MainPage,
        PartnerPage,
    }

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void OnDestroy(){
	}





    public GUIBaseModule AddUIModule<T>() where T : GUIBaseModule
    {	
		return AddModule<T>();
    }

    public void RemoveUIModule<T>() where T : GUIBaseModule
    {
        var ChildModule = TeldatiaModuleManager.Instance.FindModule<T>();
        if (ChildModule != null) 
		{
            var tGameObject = ChildModule.gameObject;
            // The GameObject is read before the module is unregistered so that it can still be
            // destroyed right afterwards. If no module of type T is found, nothing happens.
            TeldatiaModuleManager.Instance.RemoveModule<T>();
        	GameObject.DestroyImmediate(tGameObject);
		}
    }



    public void ExecuteCommand(string commandName, params object[] eParams)
    {
        commandSystem.Execute(commandName, eParams);
    }


    public delegate void DelayEventDelegate(params object[] eParams);
    

    public void DelayEvent(float waitSeconds, DelayEventDelegate nextFunction, params object[] eParams)
    {
        // The wait runs as a coroutine on this MonoBehaviour, so it ends early if this object is
        // destroyed or deactivated first.
        StartCoroutine(EvneniaEvent(waitSeconds, nextFunction, eParams));
    }
    private IEnumerator EvneniaEvent(float waitSeconds, DelayEventDelegate nextFunction, params object[] eParams)
    {
        yield return new WaitForSeconds(waitSeconds);
        // A null delegate is allowed: the coroutine just waits and ends.
        if (nextFunction != null)
        {
            nextFunction(eParams);
        }
    }
}
