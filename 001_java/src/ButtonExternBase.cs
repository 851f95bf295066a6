/*
 * Turns a plane into a button that, on release, runs its command string through the GUI manager's
 * command system and then calls each ButtonCustomLogic component on the same object. Awake gives
 * the object a trigger BoxCollider sized to the plane mesh and registers the command with
 * TeldatiaGUIManager. SetCommand registers a new command and OnDestroy removes it. A press reaches
 * the custom logic before the base press handling. A release is first debounced, then the base
 * release runs, then the command, then the custom logic.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ButtonExternBase : TeldatiaButtonBase
{
	public string command = string.Empty;
		
	ICommandSystem _ICommandSystem;
	
	TeldatiaBasePlane _tempBasePlane;
	
	ButtonCustomLogic[] customLogic;

	float lastestTouchTime = 0;
	/// <summary>
	/// Debounce window for ButtonUp, in seconds; zero until Awake sets it.
	/// </summary>
	float delayTime = 0;
	
	public void Awake()
	{
		// Set once from the frame time current in Awake, so the window is two frames at that rate;
		// e.g. at 60 fps it is about 0.033 s.
		delayTime = (Time.deltaTime * 2);
		if(GetComponent<Collider>()==null)
		{	
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			TeldatiaBasePlane tempBasePlane = gameObject.GetComponent<TeldatiaBasePlane>();
			// A collider at default size (zero or unit) is resized to the plane's mesh width and
			// height with depth 1; any other size is kept.
			if(box.size == Vector3.zero || box.size == new Vector3(1f, 1f, 1f))
			{
				box.size = new Vector3(tempBasePlane.meshWidth, tempBasePlane.meshHeight,1);
			}
			
			box.isTrigger = true;
		}
		else
		{	
			// A collider of another type is left unchanged, so no box is resized here.
			BoxCollider box = gameObject.GetComponent<BoxCollider>();
			if(box != null)
			{
			TeldatiaBasePlane tempBasePlane = gameObject.GetComponent<TeldatiaBasePlane>();									
			if(box.size == Vector3.zero || box.size == new Vector3(1f, 1f, 1f))
			{				
				box.size = new Vector3(tempBasePlane.meshWidth, tempBasePlane.meshHeight,1);
			}

			box.isTrigger = true;
			}
		}
		
		
		TeldatiaGUIManager.Instance.AddCommandForRobot(command,this);
	}
	
	public void SetCommand(string _cmd)
	{
		// An empty string is ignored, so the current command and its registration stay in place.
		if(_cmd != string.Empty)
		{
			command = _cmd;
			TeldatiaGUIManager.Instance.AddCommandForRobot(command,this);
		}
	}
	public void OnDestroy()
	{
		// Unregisters by the current string, so it removes whichever command was set last.
		TeldatiaGUIManager.Instance.RemoveCommandForRobot(command);
	}
	
	public override void ButtonUp ()	
	{//最近一次触摸时间与当前时间差小于最短时间则无反应
		if((Time.time - lastestTouchTime) <= delayTime)
			return;
		lastestTouchTime = Time.time;
		base.ButtonUp ();
		
		_ICommandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
		// A null or empty command skips execution, but the custom logic below still runs.
		if(_ICommandSystem != null && command !=null && command.Length > 0)
		{
			_ICommandSystem.Execute(command, new object[0]);
		}
		
		TeldatiaBasePlane m_TeldatiaBasePlane = gameObject.GetComponent<TeldatiaBasePlane>();
		if(m_TeldatiaBasePlane == null)
		{
			TeldatiaDebug.Log("ButtonExternBase dont has auerbasePlane");
		}
		
		// Queried on each press and release, so components added at runtime are included.
		customLogic = gameObject.GetComponents<ButtonCustomLogic>();
		if(customLogic != null)
		{
			foreach(ButtonCustomLogic t in customLogic)
			{
				t.CustomLogic(new object[0]);
			}
		}
	}
	
	public override void ButtonDown ()
	{	
		customLogic = gameObject.GetComponents<ButtonCustomLogic>();
		if(customLogic != null)
		{
			foreach(ButtonCustomLogic t in customLogic)
			{
				t.CustomLogicDown(new object[0]);
			}
		}
		base.ButtonDown ();
	}
}
