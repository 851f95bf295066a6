/*
 * Collects Unity log messages and shows them in a scrollable on-screen console window, with a
 * Clear button. Errors and exceptions are drawn in red and warnings in yellow. A lazily created
 * singleton keeps the console alive across scene loads. Update watches for a three-finger gesture
 * and flips GameConst.bDebug once per gesture. HandleSysLog is registered as the log callback from
 * OnGUI and unregistered in OnDestroy, while Log and Add_NetLog_Windows store entries in
 * allLogList and NetLog rather than in the displayed CurrentLog.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLogTest : MonoBehaviour
{
	
	/// <summary>
	/// 调试开头关闭
	/// </summary>
	public class GameConst
	{
		/// <summary>
		/// Starts true and is inverted each time the three-finger gesture in Update completes.
		/// </summary>
		public static bool bDebug = true;
	}
	
	/// <summary>
	/// Entries shown by Window, newest first because HandleSysLog inserts at index 0.
	/// </summary>
	private List<LogMsg> CurrentLog = new List<LogMsg>();
	private List<LogMsg> SysLog = new List<LogMsg>();
	
	struct LogMsg
	{
		public readonly string message;
		public readonly string stackTrace;
		public readonly LogType type;
		public LogMsg(string message, string stackTrace, LogType type)
		{
			this.message = message;
			this.stackTrace = stackTrace;
			this.type = type;
		}
	}
	
	private Vector2 scrollPos;
	
	private static DebugLogTest m_ins;
	
	/// <summary>
	/// On first access with no cached instance, this creates a new GameObject carrying the
	/// component; later accesses return that same component.
	/// </summary>
	public static DebugLogTest instance{
		
		get{
			if(m_ins == null){
				GameObject go = new GameObject("DebugLogTest");
				m_ins = go.AddComponent<DebugLogTest>();
			}
			return m_ins;
		}
	}
	
	private List<LogMsg> allLogList = new List<LogMsg>();
	private List<LogMsg> NetLog = new List<LogMsg>();
	/// <summary>
	/// Covers the lower half of the screen, inset 10 pixels at the sides; for example, on 1280x720
	/// this gives Rect(10, 360, 1260, 360), using integer division for Screen.height/2.
	/// </summary>
	private Rect windowRect = new Rect(10, Screen.height/2, Screen.width-20, Screen.height-Screen.height/2);
	private Rect windowRect2 = new Rect(Screen.width - 100, Screen.height/2, Screen.width-20, Screen.height-Screen.height/2);
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start()
	{
	}
	
	bool isLastFrame;
	void Update()
	{
		// The gesture needs exactly three touches; Escape held during those three touches also
		// quits the application.
		if(Input.touchCount==3)
		{
			if(Input.GetKey(KeyCode.Escape))
				Application.Quit();
			
			// Unity touch positions start at the bottom-left, so this counts touches in the left
			// third and top quarter; exactly one must be there.
			int fngCount = 0;
			for(int i=0;i<Input.touches.Length;i++)
			{
				if(Input.touches[i].position.x < Screen.width/3)
				{
					//上
					if(Input.touches[i].position.y > Screen.height*3/4)
					{
						fngCount++;
					}
				}
			}
			if(fngCount != 1)
			{
				return;
			}
			int fngCount2 = 0;
			for(int i=0;i<Input.touches.Length;i++)
			{
				if(Input.touches[i].position.x > Screen.width*2/3)
				{
					//上
					if(Input.touches[i].position.y > Screen.height*3/4)
					{
						fngCount2++;
					}
				}
			}
			if(fngCount2 != 1)
			{
				return;
			}
			// The third finger must be in the left third and vertically between one third and two
			// thirds of the screen height.
			int fngCount3 = 0;
			for(int i=0;i<Input.touches.Length;i++)
			{
				if(Input.touches[i].position.x < Screen.width/3)
				{
					//中
					if(Input.touches[i].position.y > Screen.height/3)
					{
						if(Input.touches[i].position.y < Screen.height*2/3)
						{
							fngCount3++;
						}
					}
				}
			}
			if(fngCount3 != 1)
			{
				return;
			}
			//搞成了
			if(isLastFrame)return;
			// Because isLastFrame is cleared only when the touch count is not three, holding the
			// gesture toggles bDebug once rather than every frame.
			isLastFrame = true;
			
			//得开启了
			DebugLogTest.GameConst.bDebug = !DebugLogTest.GameConst.bDebug;
		}else{
			isLastFrame = false;
		}
    }
	
	void OnGUI()
	{
		Application.RegisterLogCallback(HandleSysLog);
		// The console and its Clear button appear only while CurrentLog has entries, so clearing
		// hides them until the next message arrives.
		if(CurrentLog.Count != 0)
		{
			if(GUI.Button(new Rect(Screen.width-100, Screen.height/2-100, 100, 100), "Clear"))
			{
				CurrentLog.Clear();
			}
			// Window id 11; the Rect returned by the layout pass is stored back so the next frame
			// reuses it.
			windowRect = GUILayout.Window(11, windowRect, Window, "Console");
		}
	}

	void Window(int _windowID)
	{
		scrollPos = GUILayout.BeginScrollView(scrollPos);
		foreach(LogMsg item in CurrentLog)
		{
			switch(item.type)
			{
			case LogType.Error:
			case LogType.Exception:
				// The content color is set per entry and reset to white after the loop, so later
				// GUI elements are not tinted.
				GUI.contentColor = Color.red;
				break;
			case LogType.Warning:
				GUI.contentColor = Color.yellow;
				break;
			default:
				GUI.contentColor = Color.white;
				break;
			}
			GUILayout.TextArea(item.message + "\n" + item.stackTrace);
		}
		GUI.contentColor = Color.white;
		GUILayout.EndScrollView();

	}

	public void HandleSysLog(string _msg, string _stackTrace, LogType _type)
	{
		CurrentLog.Insert(0, new LogMsg(_msg, _stackTrace, _type));
	}

	public void Add_NetLog_Windows(string _msg, string _stackTrace, LogType _type)
	{
		// The same message is added to both the combined list and the network list.
		allLogList.Insert(0, new LogMsg(_msg, _stackTrace, _type));
		NetLog.Insert(0, new LogMsg(_msg, _stackTrace, _type));
	}

	public void Log(string _msg)
	{
		allLogList.Insert(0, new LogMsg(_msg, string.Empty, LogType.Log));
	}

	void OnDestroy()
	{
		// Passing null unregisters the handler that OnGUI installed.
		Application.RegisterLogCallback(null);
	}
}
