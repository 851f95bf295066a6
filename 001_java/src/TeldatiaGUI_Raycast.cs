/*
 * Turns the first touch in each frame into button messages for the object hit by a ray cast
 * through the main camera. Update branches on the touch phase. Began records the hit object and
 * sends it ButtonDown. Moved sends ButtonExit to objects the finger slid off, or to all of them
 * once it drifts too far. Ended sends ButtonUp if the release lands on the recorded object. The
 * Began, Moved and Ended phases are also reported to TeldatiaGUIManager through TouchSenser.
 * Messages are sent with SendMessage using the EffectStatus names, so each receiver needs methods
 * with those names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeldatiaGUI_Raycast : MonoBehaviour {

	/// <summary>
	/// The teldatia GU i_ main camera.
	/// </summary>
	Camera teldatiaGUI_MainCamera;		
	
	/// <summary>
	/// The check mouse down.
	/// </summary>
	bool checkMouseDown = false;
		
	/// <summary>
	/// The touch object.
	/// </summary>
	ArrayList touchObjects = new ArrayList();

	public static Dictionary<string, ButtonExternBase> gAllCommands = new Dictionary<string, ButtonExternBase>();//存放所有被触发的代码

	/// <summary>
	/// The down position.
	/// </summary>
	Vector3 downPosition = Vector3.zero;
	
	/// <summary>
	/// The cancel distance.
	/// </summary>
	const float cancelDistance = 10;
	
	/// <summary>
	/// The touch delay.
	/// </summary>
	float touchDelayTime = 0;

	/// <summary>
	/// The last touch time.
	/// </summary>
	float lastTouchTime = 0;
	
	/// <summary>
	/// The delay position.
	/// </summary>
	Vector3 delayPosition = Vector3.zero;

	/// <summary>
	/// Keeps the last camera in the returned array that is tagged MainCamera. If no camera is
	/// tagged, the field keeps its old value, and while that value is null Update does nothing.
	/// </summary>
	public void FindMainCamera(){
		Camera[] tempAllCamera = UnityEngine.Object.FindObjectsOfType (typeof(Camera)) as Camera[];
		foreach(Camera tempCam in tempAllCamera){
			if(tempCam.tag == "MainCamera"){
				teldatiaGUI_MainCamera = tempCam;
			}
		}
	}

	/// <summary>
	/// This flag gates the touch handling in Update. Setting it to false stops that handling unless
	/// the manager override in GetStatus applies.
	/// </summary>
	bool status = true;
	
	/// <summary>
	/// Sets the status.
	/// </summary>
	/// <param name='tempStatus'>
	/// If set to <c>true</c> temp status.
	/// </param>
	public void SetStatus(bool tempStatus){
		status = tempStatus;
	}
	
	/// <summary>
	/// Gets the status.
	/// </summary>
	/// <returns>
	/// The status.
	/// </returns>
	public bool GetStatus(){
		// While both a dialog and a camera effect are on, touches stay enabled no matter what
		// SetStatus was given.
		if (TeldatiaGUIManager.Instance.GetDialogOn () && TeldatiaGUIManager.Instance.GetCameraEffectOn ()) {
			return true;
		}
		return status;
	}	
	
	/// <summary>
	/// Reports touch start and end to the manager, then passes it the previous and current points,
	/// each taken 10 units along the ray. The current point then becomes the previous point for the
	/// next call.
	/// </summary>
	public void TouchSenser(Ray tempRay,TouchPhase tempTouchPhase){

		if(tempTouchPhase == TouchPhase.Began){
			TeldatiaGUIManager.Instance.SetAnyTouch(true);
		}
		else if(tempTouchPhase == TouchPhase.Ended){
			TeldatiaGUIManager.Instance.SetAnyTouch(false);
		}
		Vector3 nowPosition = tempRay.GetPoint(cancelDistance);
		TeldatiaGUIManager.Instance.CheckTouchRange(delayPosition,nowPosition,tempTouchPhase);
		delayPosition = nowPosition;
	}

	// Use this for initialization
	void Start () {
		// Releases that come within five frame-times of the last accepted release are ignored. For
		// example, a first-frame delta of about 0.0167 s gives about 0.083 s.
		touchDelayTime = Time.deltaTime * 5;
		FindMainCamera();

	}	


	private void ButtonUp_Call(RaycastHit hit)
	{
		// A release this soon after the last accepted one returns before the list is cleared.
		if(Time.time - lastTouchTime <= touchDelayTime) 
		{				
			return;
		}       
		lastTouchTime = Time.time;  

		foreach(GameObject tempTouchObject in touchObjects)
		{
			if(tempTouchObject != null)
			{
				// ButtonUp is sent only if the released-on object is still tracked, meaning the
				// finger went down on it and never slid off. Transforms are matched by hash code.
				if(tempTouchObject.transform.GetHashCode() == hit.transform.GetHashCode())
				{
					hit.transform.SendMessage(EffectStatus.ButtonUp.ToString(),SendMessageOptions.DontRequireReceiver);					
					break;					
				}
			}
		}  
		touchObjects.Clear();
	}
	

	/// <summary>
	/// Buttons the down_ call.
	/// </summary>
	/// <param name='ray'>
	/// The touch ray.
	/// </param>
	/// <param name='hit'>
	/// The raycast hit.
	/// </param>
	private void ButtonDown_Call(Ray ray,RaycastHit hit)
	{	
		// Only one object is tracked per press, so the list is emptied before the newly hit object
		// is added.
		touchObjects.Clear();
		
		touchObjects.Add(hit.transform.gameObject);

		hit.transform.SendMessage(EffectStatus.ButtonDown.ToString(),SendMessageOptions.DontRequireReceiver);
		
		// Stores the press point, 10 units along the ray, as the origin for the drift check in
		// ButtonMove_Call.
		downPosition = ray.GetPoint(cancelDistance);		
	}	
		
	/// <summary>
	/// Buttons the move_ call.
	/// </summary>
	/// <param name='ray'>
	/// The touch ray.
	/// </param>
	/// <param name='hit'>
	/// The raycast hit.
	/// </param>
	private void ButtonMove_Call(Ray ray,RaycastHit hit)
	{
		if(touchObjects.Count > 0 )
		{			
			// Within 10 units of the press point, only tracked objects other than the one now
			// under the finger get ButtonExit and are dropped. For example, sliding from button A
			// onto button B exits A, and B is not added.
			if(Mathf.Abs(Vector3.Distance(ray.GetPoint(cancelDistance),downPosition)) < cancelDistance)
			{
				// The objects are collected first and removed afterwards, so the list is not
				// changed while it is being indexed.
				ArrayList tempTouchObjects = new ArrayList();
				
				for(int i = 0;i < touchObjects.Count;i++)
				{
					GameObject exitObject = touchObjects[i] as GameObject;
					
					if(exitObject != null)
					{
						if(exitObject.transform.GetHashCode() != hit.transform.GetHashCode())
						{
							tempTouchObjects.Add(exitObject);
						}
					}
				}
				
				if(tempTouchObjects.Count > 0)
				{				
					for(int i = 0;i < tempTouchObjects.Count;i++)
					{
						GameObject tempTouchObject = tempTouchObjects[i] as GameObject;
						if(touchObjects.Contains(tempTouchObject))
						{
							tempTouchObject.transform.SendMessage(EffectStatus.ButtonExit.ToString(),SendMessageOptions.DontRequireReceiver);
							
							touchObjects.Remove(tempTouchObject);							
						}
					}
				}				
			}	
			else
			{
				if(touchObjects.Count > 0)
				{
					// A drift of 10 units or more cancels the press: every tracked object gets
					// ButtonExit and the origin moves to the current point.
					downPosition = ray.GetPoint(cancelDistance);					
					for(int i = 0;i < touchObjects.Count;i++)
					{
						GameObject tempTouchObject = touchObjects[i] as GameObject;
						if(tempTouchObject != null)	
						{
							tempTouchObject.transform.SendMessage(EffectStatus.ButtonExit.ToString(),SendMessageOptions.DontRequireReceiver);
						}						
					}
					touchObjects.Clear();
				}
			}
		}			
	}	

	/// <summary>
	/// Sends ButtonExit to every tracked object and empties the list. It does nothing when the list
	/// is empty.
	/// </summary>
	private void ButtonExit_Call()
	{	
		if(touchObjects.Count > 0)
		{
			for(int i = 0;i < touchObjects.Count;i++)
			{
				GameObject tempTouchObject = touchObjects[i] as GameObject;
				
				if(tempTouchObject != null)
				{
					tempTouchObject.transform.SendMessage(EffectStatus.ButtonExit.ToString(),SendMessageOptions.DontRequireReceiver);
				}
			}
			touchObjects.Clear();
		}
	}	
	// Update is called once per frame
	void Update () {						
		
		if(teldatiaGUI_MainCamera != null)
		if(GetStatus())
		if(Input.touchCount > 0)
		{	
			Touch touch = Input.GetTouch(0);
			
			// Converts pixel coordinates to 0..1 viewport space. For example, x = 540 on a screen
			// 1080 pixels wide becomes 0.5.
			Ray ray =  teldatiaGUI_MainCamera.ViewportPointToRay(new Vector3(touch.position.x/Screen.width,touch.position.y/Screen.height,-1000));

			RaycastHit raycastHit;			
			
			if( touch.phase == TouchPhase.Ended) 
			{	
				TouchSenser(ray,TouchPhase.Ended);

				checkMouseDown = false;				
				// The raycast uses Camera.main's culling mask, but the ray itself comes from the
				// camera found by FindMainCamera.
				if(Camera.main != null)
				if(Camera.main.enabled)
				if( Physics.Raycast (ray, out raycastHit,  Mathf.Infinity, Camera.main.cullingMask))  
				{					
					ButtonUp_Call(raycastHit);
				}		
				
				// Resets the previous point, so the next touch's first report to the manager gives
				// zero as its previous point.
				delayPosition = Vector3.zero;
			}
			else if( touch.phase == TouchPhase.Began)  
			{	
				TouchSenser(ray,TouchPhase.Began);
				
				checkMouseDown = true;
				if(Camera.main != null)
					if(Camera.main.enabled)
						if( Physics.Raycast (ray, out raycastHit,  Mathf.Infinity, Camera.main.cullingMask))
						{							
							ButtonDown_Call(ray,raycastHit);
						}				
				
			}		
			else if( touch.phase == TouchPhase.Canceled) 
			{
				if(Camera.main != null)
					if(Camera.main.enabled)
						if( Physics.Raycast (ray, out raycastHit,  Mathf.Infinity, Camera.main.cullingMask))
						{								
							ButtonExit_Call();
						}				
			}		
			else if((touch.phase == TouchPhase.Moved))
			{
				checkMouseDown = false;
				
				Vector3 nowPos = ray.GetPoint(cancelDistance);
				
				TouchSenser(ray,TouchPhase.Moved);
				if(Camera.main != null)
					if(Camera.main.enabled)							
					{
						if(Physics.Raycast (ray, out raycastHit,  Mathf.Infinity, Camera.main.cullingMask))
						{							
							ButtonMove_Call(ray,raycastHit);
						}	
						else
						{
							// If a moving finger hits nothing, every tracked object gets
							// ButtonExit and the press is dropped.
							ButtonExit_Call();
						}
					}	
			}
		}
	}
}
