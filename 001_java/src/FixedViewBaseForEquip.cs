/*
 * Toggles the fixed view between one and two height units with a coroutine animation. Each toggle
 * first tells the parent, through SendMessage SetView1Size, to resize the free view, then lerps
 * this view's height. At each step it re-sorts its own layers and the manager's view. sw records
 * the expanded state and isRunning blocks toggles while an animation runs. ResetFixedView snaps
 * back to the collapsed size at once.
 */
using UnityEngine;
using System.Collections;

public class FixedViewBaseForEquip : ButtonCustomLogic {
	
	public string object1_name = string.Empty;
	public string object2_name = string.Empty;
	GameObject object1;
	GameObject object2;
	/// <summary>
	/// The starting width and height, captured in SetFixedViewBase; the height is the unit for both
	/// sizes.
	/// </summary>
	Vector2 _tempSize = Vector2.zero;
	public bool sw = false;
	TeldatiaViewBase _base;
	TeldatiaViewBase _fatherBase;
	
	bool isRunning = false;
	// Use this for initialization
	public void Start () {
		SetFixedViewBase();
	}
	
	// Update is called once per frame
	public void Update () {
		if(_base != null)
		{
			_base.LayerSorting();
		}
	}
	
	/// <summary>
	/// Sets the fixed view base.
	/// </summary>
	public void SetFixedViewBase()
	{
		_base = gameObject.GetComponent<TeldatiaViewBase>();
		if(gameObject.transform.parent != null)
		{
			// Finds any EquipViewMovingManager in the scene, not necessarily the parent that
			// receives SetView1Size.
			_fatherBase = (FindObjectOfType(typeof(EquipViewMovingManager)) as EquipViewMovingManager).GetViewBase();
		}
		
		for(int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).transform.name == object1_name)
			{
				object1 = transform.GetChild(i).gameObject;
				continue;
			}
			else if(transform.GetChild(i).transform.name == object2_name)
			{
				object2 = transform.GetChild(i).gameObject;
				continue;
			}
		}
		_tempSize = new Vector2(_base.width,_base.height);
		_base.layerCount = 2;
		_base.layers = new GameObject[2];
		_base.layers[0] = object1;
		_base.layers[1] = object2;
		_base.layers[0].GetComponent<TeldatiaSortBase>().Sort_Anchor = TeldatiaAnchor.UpperCenter;
		// Top layer anchored upper-centre and bottom layer lower-centre, so growing the height
		// opens space between them.
		_base.layers[1].GetComponent<TeldatiaSortBase>().Sort_Anchor = TeldatiaAnchor.LowerCenter;
	}
	
	public override void  CustomLogic(params object[] iArgs)
	{
		// A toggle during an animation is dropped, so sw cannot flip twice before the height
		// catches up.
		if(!isRunning)
		{
			if(sw)
			{
				transform.parent.SendMessage("SetView1Size",1,SendMessageOptions.DontRequireReceiver);
				sw = false;
				// Example with unit 126 and rate 1.5: collapsing targets 189, and expanding
				// targets 378.
				StartCoroutine("tempMoving",_tempSize.y * TeldatiaGUIManager.Instance.GetScreenRate().y);
			}
			else
			{
				transform.parent.SendMessage("SetView1Size",2,SendMessageOptions.DontRequireReceiver);
				sw = true;
				StartCoroutine("tempMoving",_tempSize.y * 2 * TeldatiaGUIManager.Instance.GetScreenRate().y);
			}
		}
	}
	
	/// <summary>
	/// Resets the fixed view.
	/// </summary>
	public void ResetFixedView()
	{
		transform.parent.SendMessage("SetView1Size",1,SendMessageOptions.DontRequireReceiver);
		sw = false;
		_base.width = _tempSize.x;
		_base.height = _tempSize.y;
		_base.LayerSorting();
		if(_fatherBase == null)
		{
			// The manager view is looked up again if it was missing at Start.
			GetFatherBase();
		}
		_fatherBase.LayerSorting();
		isRunning = false;
	}
	
	public delegate void tempA(int x);
	
	IEnumerator tempMoving(float targetH)
	{
		isRunning = true;
		// speed is fixed from the first frame, so each step adds deltaTime/speed; at 0.02 s frames
		// that is 0.02/0.1 = 0.2, about five steps.
		float speed = Time.deltaTime * 5;
		float tempH = 0;
		float lerpTime = 0;
		float defaultHeight = _base.height;
		while(true)
		{          
			yield return new WaitForSeconds(Time.deltaTime);
			lerpTime +=( (Time.deltaTime)/speed);
			tempH = Mathf.Lerp(defaultHeight,targetH,lerpTime);
			if(lerpTime >= 1)
			{
				_base.width = _tempSize.x;
				_base.height = targetH;
				// The loop ends only when LayerSorting reports true; otherwise the final size is
				// applied again next step.
				if(_base.LayerSorting())
				{
					lerpTime = 0;
					if(_fatherBase == null)
					{
						GetFatherBase();
					}
					_fatherBase.LayerSorting();
					break;
				}
			}
			else
			{
				_base.height = tempH;
				_base.LayerSorting();
				if(_fatherBase == null)
				{
					GetFatherBase();
				}
				_fatherBase.LayerSorting();
			}
		}
		StopCoroutine("tempMoving");
		// Clearing the flag lets the next CustomLogic start a toggle.
		isRunning = false;
	}
	
	/// <summary>
	/// Gets the father base.
	/// </summary>
	public void GetFatherBase()
	{
		if(gameObject.transform.parent != null)
		{
			_fatherBase = (FindObjectOfType(typeof(EquipViewMovingManager)) as EquipViewMovingManager).GetViewBase();
		}
	}

}
