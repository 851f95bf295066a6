/*
 * An expandable item row inside the scrolling free view. A toggle lerps its height between one and
 * two units, re-sorting its layers and asking the grandparent slide container to re-place the list
 * at each step. When done, it scrolls the list so the row's top or bottom edge is within the
 * slide's touch range. Update re-places the list when the slide sits at a range limit and this row
 * reaches past the list's start or end. EquipBagDescriptionController enables or disables this
 * component per row.
 */
using UnityEngine;
using System.Collections;

public class FreeViewBaseForEquip : ButtonCustomLogic {
	
	public string object1_name = string.Empty;
	public string object2_name = string.Empty;
	GameObject object1;
	GameObject object2;
	Vector2 _tempSize = Vector2.zero;
	public bool sw = false;
	TeldatiaViewBase _base;
	TeldatiaLayerSlideAndExtern _slide;
	
	bool isRunning = false;
	/// <summary>
	/// The row's target height from the last toggle, used by Update; tempMoving declares a local of
	/// the same name.
	/// </summary>
	float tempH;
	// Use this for initialization
	public void Start () {
		ResetFreeObject();
	}
	
	// Update is called once per frame
	public void Update () {
		if(_slide != null)
		{
			// Edge checks run only for slides that extend downward or not at all.
			if(_slide.extenDirect1 == LayerLayout.Down || _slide.extenDirect1 == LayerLayout.NoExtensionLayer)
			{
				if(_slide.basePos.y <= _slide.slideRangeMin)
				{
					// Row top edge: centre y plus half the target height, floored.
					int tempPosY = Mathf.FloorToInt(transform.position.y + tempH/2);
					if(tempPosY > _slide.startPos.y) 
					{
						_slide.ExternObjectPositionSetting();
					}
				}
				else if(_slide.basePos.y >= _slide.slideRangeMax)
				{
					int tempPosY = Mathf.FloorToInt(transform.position.y -  tempH/2);
					if(tempPosY < _slide.endPos.y) 
					{
						_slide.ExternObjectPositionSetting();
					}
				}			
			}
		}
	}
	
	/// <summary>
	/// Resets the free object.
	/// </summary>
	public void ResetFreeObject()
	{
		_base = gameObject.GetComponent<TeldatiaViewBase>();
		// transform.parent must exist, or this line throws; the slide is looked up on the
		// grandparent.
		if(transform.parent.transform.parent != null)
		{
			_slide = transform.parent.transform.parent.GetComponent<TeldatiaLayerSlideAndExtern>();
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

		// If either layer is missing, _tempSize stays zero and CustomLogic refuses to toggle.
		if(object1 != null && object2 != null)
		{
			_tempSize = new Vector2(_base.width,_base.height);
		}
		_base.layerCount = 2;
		_base.layers = new GameObject[2];
		_base.layers[0] = object1;
		_base.layers[1] = object2;
		if(object1 != null && object2 != null)
		{
			_base.layers[0].GetComponent<TeldatiaSortBase>().Sort_Anchor = TeldatiaAnchor.UpperCenter;
			_base.layers[1].GetComponent<TeldatiaSortBase>().Sort_Anchor = TeldatiaAnchor.LowerCenter;
		}
	}
	
	public override void  CustomLogic(params object[] iArgs)
	{
		if(!isRunning && object1 != null && object2 != null)
		{
			if(sw)
			{
				sw = false;
				tempH = _tempSize.y * TeldatiaGUIManager.Instance.GetScreenRate().y;
				StartCoroutine("tempMoving",_tempSize.y * TeldatiaGUIManager.Instance.GetScreenRate().y);
			}
			else
			{
				sw = true;
				tempH = _tempSize.y * 2 * TeldatiaGUIManager.Instance.GetScreenRate().y;
				StartCoroutine("tempMoving",_tempSize.y * 2 * TeldatiaGUIManager.Instance.GetScreenRate().y);
			}
		}
	}

	IEnumerator tempMoving(float targetH)
	{
		isRunning = true;
		// speed equals the first frame's deltaTime, so lerpTime grows by about 1 per step
		// (0.02/0.02) and the animation ends after about one step.
		float speed = Time.deltaTime;
		float tempH = 0;
		float lerpTime = 0;
		float defaultHeight = _base.height;
		while(true)
		{          
			yield return new WaitForSeconds(Time.deltaTime);
			lerpTime +=( (Time.deltaTime)/speed);
			tempH = Mathf.Lerp(defaultHeight,targetH,lerpTime);
			_base.height = tempH;
			if(lerpTime >= 1)
			{

				_base.width = _tempSize.x;
				_base.height = targetH;
				if(_base.LayerSorting())
				{
					// The scroll correction runs only when a slide exists and re-placing succeeds;
					// the loop breaks either way once sorting succeeds.
					if(_slide != null && _slide.ExternObjectPositionSetting())
					{
						lerpTime = 0;
						// The height is divided by the screen rate before the edge check.
						CheckObjectUpperLineAndLowerLine(targetH / TeldatiaGUIManager.Instance.GetScreenRate().y);
					}
					break;
				}
			}
			else
			{
				_base.LayerSorting();
				if(_slide != null)
				{
					_slide.ExternObjectPositionSetting();
				}
			}
		}
		StopCoroutine("tempMoving");
		isRunning = false;
	}

	public void CheckObjectUpperLineAndLowerLine(float limitRange)
	{
		int lineUpY = Mathf.FloorToInt(transform.position.y + limitRange/2);
		int lineDownY = Mathf.FloorToInt(transform.position.y - limitRange/2);

		// touchRange w is the upper limit and z the lower. Example: centre 100, range 200 gives
		// top 200; with w 180 the list moves by -20. Only one edge is corrected per call.
		if(lineUpY > _slide.touchRange.touchRange.w)
		{
			float tempHeight = Mathf.Abs(_slide.touchRange.touchRange.w - lineUpY);
			_slide.CallMoving(-1 * tempHeight,TouchPhase.Moved,false);
		}
		else if(lineDownY < _slide.touchRange.touchRange.z)
		{
			float tempHeight = Mathf.Abs(_slide.touchRange.touchRange.z - lineDownY);
			_slide.CallMoving(1 * tempHeight,TouchPhase.Moved,false);
		}
	}
}
