/*
 * Runs a pooled scrolling list. At most eight copies of the slide's target object are created
 * under movingTarget and stacked 90 units apart. As a drag moves the container, a copy that passes
 * beyond 425 in the drag direction jumps to the opposite end and is bound to the next or previous
 * friend index through TeldatiaAdhesives.attentionData. Each Update drags the container with the
 * mouse, clamped to the total height minus 320, then recycles copies and shows or hides them.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineFriendObjController : MonoBehaviour
{
	/// <summary>
	/// Visible height in list units; lists shorter than this do not scroll.
	/// </summary>
	private const float CanBeMove = 320;
	private List<GameObject> FriendObjs = new List<GameObject>();
	//代表全部夥伴的陣列
	private LineFriend[] LineFriends = new LineFriend[0];
	private GameObject ChatContentObj;
	private TeldatiaLayerSlideAndExtern mSlid;
	private GameObject movingTargetObject;
	//物件之間的距離差
	private Vector3 ObjDistances = new Vector3(0,90,0);
	
	/// <summary>
	/// Positions of the topmost and bottommost pooled copies, updated whenever a copy is recycled.
	/// </summary>
	private Vector3 nowObjPositionMin = Vector3.zero;
	private Vector3 nowObjPositionMax = Vector3.zero;
	

	
	private DataModule DC;
	
	void Start()
	{
		if (movingTargetObject == null)
			movingTargetObject = this.transform.FindTransform("movingTarget").gameObject;
		if (mSlid == null)
			mSlid = this.transform.GetComponent<TeldatiaLayerSlideAndExtern>();
		if (ChatContentObj == null)
			ChatContentObj = mSlid.targetObject;
		// Turns off the component's own sliding, because MoveObj moves the container here.
		mSlid.isSlide = false;
		
		DC = TeldatiaModuleManager.Instance.FindModule<DataModule>() as DataModule;
		// Friends are copied once at Start; later changes to AllLineFriend are not picked up.
		LineFriends = DC.AllLineFriend.ToArray();
		
		InitObjList();

		// MoveObj raycasts against this collider to decide whether a press began on the list.
		BoxCollider b = gameObject.AddComponent<BoxCollider>();
		b.center = new Vector3(-20,0,0);
		b.size = new Vector3(400,340,1);
	}
	
	private float TotalHighe;
	/// <summary>
	/// nowDataMin and nowDataMax are the friend indices bound to the top and bottom pooled copies.
	/// </summary>
	private int nowDataMin;
	private int nowDataMax;
	void Update()
	{
		if (movingTargetObject == null)
			movingTargetObject = this.transform.FindTransform("movingTarget").gameObject;
		if (mSlid == null)
			mSlid = this.transform.GetComponent<TeldatiaLayerSlideAndExtern>();
		if (ChatContentObj == null)
			ChatContentObj = mSlid.targetObject;
		
		// Recomputed every frame as LineFriends.Length times 90.
		TotalHighe = GetTotalHight();
		MoveObj();
		CheckObjsPosition();
	}
	
	float direction;
	void CheckObjsPosition()
	{
		for (int i=0; i < FriendObjs.Count;i++)
		{
			// The copy's position in view space: its local y plus the container's scroll offset.
			float yy = FriendObjs[i].transform.localPosition.y + movingTargetObject.transform.localPosition.y;
			// Copies are visible only between -200 and 205; outside that band they are hidden but
			// stay pooled.
			if ((yy < -200) || (yy > 205)) FriendObjs[i].SetActive(false);
	        else FriendObjs[i].SetActive(true);

			// direction is the last unclamped drag delta; a positive value means the content moved
			// up.
			if (direction > 0)
			{
				
				// Example: a copy scrolled past y 425 while more friends remain jumps 90 below the
				// bottom copy and shows index nowDataMax + 1.
				if ((yy > 425) && ((nowDataMax+1) < LineFriends.Length))
				{
					FriendObjs[i].transform.localPosition = nowObjPositionMax - ObjDistances;
					nowObjPositionMax = FriendObjs[i].transform.localPosition;
					nowObjPositionMin = nowObjPositionMin - ObjDistances;
					
					nowDataMax += 1;
					nowDataMin += 1;
					TeldatiaAdhesives ahr = FriendObjs[i].GetComponent<TeldatiaAdhesives>();
					ahr.attentionData = nowDataMax.ToString();
				}
			}
			else if (direction < 0)
			{
				// Mirror case for downward drags: a copy below -425 moves above the top copy and
				// shows nowDataMin - 1.
				if ((yy < -425) && ((nowDataMin-1) >=0))
				{
					FriendObjs[i].transform.localPosition = nowObjPositionMin + ObjDistances;
					nowObjPositionMin = FriendObjs[i].transform.localPosition;
					nowObjPositionMax = nowObjPositionMax + ObjDistances;

					nowDataMax -= 1;
					nowDataMin -= 1;
					TeldatiaAdhesives ahr = FriendObjs[i].GetComponent<TeldatiaAdhesives>();
					ahr.attentionData = nowDataMin.ToString();
				}
			}
		}
	}
	

	float GetTotalHight()
	{
		float _Total = 0;
		if (LineFriends.Length == 0) return _Total;
		// Example: 20 friends give 20 × 90 = 1800 units of content.
		_Total = ObjDistances.y * (float)LineFriends.Length;
		
		return _Total;
	}

	void SettingObjPosition()
	{
		// The first copy sits at (-15, 115), and each following copy sits 90 lower.
		Vector3 nowPosition = new Vector3(-15,115, 0);
		nowObjPositionMin = nowPosition;
		for (int i = 0; i < FriendObjs.Count; i++)
		{
			if (i == 0)
			{ 
				FriendObjs[i].transform.localPosition = nowPosition;
				continue;
			}
			
			int pi = i-1;
			Vector3 _Position = FriendObjs[pi].transform.localPosition;
			_Position = _Position - ObjDistances;
			FriendObjs[i].transform.localPosition = _Position;
		}	
		
		if (FriendObjs.Count != 0)
		{
			Transform _Temp = FriendObjs[FriendObjs.Count-1].transform;
			nowObjPositionMax = _Temp.localPosition;
		}
		
	}
	
	public void UpdateListContent()
	{
		// Initial binding: copy i shows friend index i.
		if (LineFriends.Length <= 0) return;
		
		for (int i = 0; i < FriendObjs.Count; i++)
		{
			TeldatiaAdhesives A = FriendObjs[i].GetComponent<TeldatiaAdhesives>();
			
			A.attentionData = i.ToString();
		}
	}

	public void InitObjList()
	{
		// The pool holds at most eight copies; fewer friends mean fewer copies.
		int _init = 8;
		if (LineFriends.Length < 8) _init = LineFriends.Length;
		for (int i = 0;i < _init ;i++)
		{
			
			GameObject _FriendObj = Instantiate(ChatContentObj,this.transform.position,Quaternion.identity) as GameObject;
			_FriendObj.transform.parent = (movingTargetObject.transform);
			FriendObjs.Add(_FriendObj);
		}
		
		// nowDataMin keeps its default of 0, so the window starts at index 0.
		nowDataMax = _init-1;
		SettingObjPosition();
		UpdateListContent();
	}
	
	void MoveObj()
	{
		// Acts only while the primary button is held.
		if (!Input.GetMouseButton(0)) return;
		
		// Content shorter than 320 never scrolls.
		if (TotalHighe < CanBeMove) return;
		
		Vector3 nowPosition = movingTargetObject.transform.localPosition;
		
		// Example: a total height of 1800 allows scroll offsets from 0 up to 1480.
		float distang = TotalHighe - CanBeMove;
		
		// Makes plus a per-frame delta, because last frame's NowY becomes this frame's start.
		if (StartY != NowY)
			StartY = NowY;
		
		float V = Input.mousePosition.y;
			
		// On press the delta is zero, and the raycast decides whether this drag may scroll.
		if (Input.GetMouseButtonDown(0))
		{
			StartY = V;
			NowY = V;
			Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The third argument is the maximum ray distance.
			if(collider.Raycast(_ray, out hit, 710))
			{
				Debug.Log(hit.collider.name);
				// collider.Raycast tests only this object's own collider, so this check amounts to
				// testing this GameObject's name.
				if (hit.collider.name == "V_Friend_SearchList_LineInvite")
				{
					TouchInRange = true;
				}
				else
				{
					TouchInRange = false;
				}
			}
			else
			{
				TouchInRange = false;
			}
		}
		
		NowY = Input.mousePosition.y;

		float plus = NowY - StartY;
		
		if (!TouchInRange) return;
		// When the list is already at the top, further downward drags are ignored.
		if ((nowPosition.y <= 0) && (plus < 0)) return;
		
		// Scrolling is clamped to the range 0 to distang, and a clamped frame returns before
		// direction is updated.
		if ( nowPosition.y + plus < 0)
		{
			movingTargetObject.transform.localPosition = Vector3.zero;
			return;
		}
		
		if ( nowPosition.y+plus > distang)
		{
			movingTargetObject.transform.localPosition = new Vector3(0,distang ,0);
			return;
		}			
		
			movingTargetObject.transform.localPosition = movingTargetObject.transform.localPosition + new Vector3(0,plus,0);

		direction = plus;
	}
	
	private float StartY;
	private float NowY;
	private bool TouchInRange;
	

	
	/// <summary>
	/// Jumps the container straight to the maximum scroll offset.
	/// </summary>
	void MoveToEnd()
	{
		if (TotalHighe < CanBeMove) return;
		
		float distang = TotalHighe - CanBeMove;
		movingTargetObject.transform.localPosition = new Vector3(0,distang,0);
	}	
}
