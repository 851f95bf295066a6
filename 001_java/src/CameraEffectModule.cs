/*
 * Plays full-screen transition effects over the main camera: timed fades of a black plane, a
 * captured-frame zoom with optional motion blur, and two animated crack prefabs. Start builds two
 * planes parented to the main camera on the TransparentFX layer, plus a child camera that skips
 * that layer and renders into a screen-sized RenderTexture, then loads the portal sound. The zoom
 * effect shows the captured frame on the effect plane while it spins and grows under a temporary
 * pivot, and the first crack effect puts the same texture on its fragments. Each public call
 * refreshes the support flag from dataCenter before starting its coroutine. While the zoom or a
 * fade runs, a new zoom waits and a new fade is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraEffectModule : GUIBaseModule, ICameraEffectModule
{
	/// <summary>
	/// Copied from dataCenter by CheckSupport on every public call; when false the zoom runs
	/// without the MotionBlur component.
	/// </summary>
	bool isSupportCameraEffect;
	GameObject mEffectPlaneObject;
	GameObject mFadPlaneObject;
	GameObject mCameraObject;
	Camera mCamera;
	public RenderTexture mTexture;

	/// <summary>
	/// Overwritten in Start before any plane is built, so only the screen-derived size is ever
	/// applied.
	/// </summary>
	Vector3 mPlaneObjectDefaultScale = new Vector3(480, 1, 800);
	string SE_INTO = "se_ui_portal";
	/// <summary>
	/// Set and cleared only by MotionBlurProcess and FadProcess; the crack effects neither check
	/// nor set it.
	/// </summary>
	bool isPlaying;
	ITeldatiaAssetModule assets;


	#region Setting

	/// <summary>
	/// Blur and scale are lerped with elapsed seconds as t, and Lerp clamps t to 1, so both reach
	/// their end values after one second.
	/// </summary>
	public float _StartBlurAmount = 0.8f;
	public float _EndBlurAmount = 9.2f;
	public float _StartScale = 1f;
	public float _EndScale = 10f;
	public float _RotateSpeed = -0.5f;
	public float _EffectLenght = 1.5f;

	#endregion

	IEnumerator Start()
	{
		mPlaneObjectDefaultScale = new Vector3(Screen.width, 1, Screen.height);
		// The plane height covers 2 * orthographicSize world units. Example: a 1280x720 screen
		// with orthographicSize 5 gives (1280, 1, 720) * 5/360 = (17.8, 1, 10).
		mPlaneObjectDefaultScale *= Camera.main.orthographicSize / (Screen.height * 0.5f);

		#region Init Effect Plane
		mEffectPlaneObject = CreatePlaneObject("CameraEffectPlane", "Mobile/Transparent/Vertex Color", 300);
		var _Color = Color.white * 0.5f;
		_Color.a = 1;
		mEffectPlaneObject.renderer.sharedMaterial.SetColor("_Color", _Color);
		mEffectPlaneObject.SetActive(false);
		#endregion

		#region Init Fad Plane
		// Placed at 200, nearer than the effect plane at 300, so the black fade lies in front of
		// the zoom.
		mFadPlaneObject = CreatePlaneObject("CameraFadPlane", "Mobile/Transparent/Vertex Color", 200);
		mFadPlaneObject.renderer.material.color = Color.black;
		#endregion

		#region Init Camera
		mCameraObject = new GameObject();
		mCameraObject.name = "CameraEffectObject";
		mCamera = mCameraObject.AddComponent<Camera>();
		mCamera.transform.parent = Camera.main.transform;
		mCamera.transform.localPosition = new Vector3(0, 0, 0);
		mCamera.orthographic = Camera.main.orthographic;
		mCamera.orthographicSize = Camera.main.orthographicSize;
		mCamera.projectionMatrix = Camera.main.projectionMatrix;
		// Removes TransparentFX from the capture camera, so neither plane appears in its render.
		mCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("TransparentFX"));
		mCameraObject.SetActive(false);
		#endregion

		#region Init Render Texture
		mTexture = new RenderTexture(Screen.width, Screen.height, 0);
		mCamera.targetTexture = mTexture;
		mEffectPlaneObject.renderer.material.mainTexture = mTexture;
		#endregion

		#region Init Fad Plane
		// Alpha 0 leaves the black plane clear until an effect raises it.
		Fad(0);
		#endregion

		//------------------------------------------------------------------------------------
		assets = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();

		//------------------------------------------------------------------------------------

		List<string> assetList = new List<string>();
		AddAsset(assetList, SE_INTO);
		var waits = assets.LoadMany(assetList);
		while (waits.Count > 0)
			yield return null;
	}

	#region LoadAssetUtility

	protected void AddAsset(List<string> assetList, string assetID)
	{
		// IDs that fail IsValid are skipped without notice.
		if (TeldatiaAssetModule.IsValid(assetID))
		{
			assetList.Add(assetID);
		}
	}
	#endregion

	IEnumerator MotionBlurProcess(Vector3 iTargetPosition, Action iOnEffectEnd)
	{
		//等待人物傳送完成1frame + 爬下出口
		//等待上下個Scene準備好frame
		MotionBlur _MotionBlur = null;
		
		yield return null; 
		yield return null;

		var audioModule = (IAudioModule)TeldatiaModuleManager.Instance.FindModule<AudioModule>();
		audioModule.PlayBGM(assets[SE_INTO] as AudioClip, true);

		ModuleMessage(GetType().Name, (int)eGeneralMsg.eGM_Action_Stop);
		// A second call while another effect runs waits for that effect to finish first.
		while (isPlaying)
			yield return null;
		if (!isPlaying)
		{
			Playing();
			mEffectPlaneObject.SetActive(true);
			Camera.main.clearFlags = CameraClearFlags.SolidColor;
			Camera.main.backgroundColor = Color.black;

			// Must render before the TeldatiaPlane renderers are hidden below, or the captured frame
			// would be empty.
			mCamera.Render();

			#region 隱藏場景
			TeldatiaPlane[] _Planes = FindObjectsOfType<TeldatiaPlane>();
			foreach (TeldatiaPlane _Plane in _Planes)
			{
				if (_Plane.renderer != null)
					_Plane.renderer.enabled = false;
			}
			#endregion

			#region 開場動畫
			if (isSupportCameraEffect)
			{
				// An existing MotionBlur is reused; extraBlur and shader are set only when the
				// component is added here.
				_MotionBlur = Camera.main.gameObject.GetComponent<MotionBlur>();
				if (_MotionBlur == null)
				{
					_MotionBlur = Camera.main.gameObject.AddComponent<MotionBlur>();
					_MotionBlur.extraBlur = true;
					_MotionBlur.shader = Shader.Find("Hidden/MotionBlur");
				}
				_MotionBlur.enabled = true;
			}

			GameObject _PivotObject = new GameObject("PivotObject");
			// Only z is replaced, by the z of the camera's forward times 250; x and y keep the
			// target's position.
			iTargetPosition.z = (Camera.main.transform.forward * 250).z;
			_PivotObject.transform.position = iTargetPosition;

			Vector3 _StartPosition = _PivotObject.transform.position;

			//根據人物位置換算成螢幕位置在換算成遊戲世界位置
			var _TPS = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, Vector3.Distance(Camera.main.transform.position, mEffectPlaneObject.transform.position)));
			// The end position is the world point at screen centre, at the effect plane's
			// distance; the start takes its z so the move stays at one depth.
			Vector3 _TargetPostion = _TPS;
			_StartPosition.z = _TargetPostion.z;

			// Under the pivot the plane follows its spin, scale and movement; local z 0 puts it at
			// the pivot's depth.
			mEffectPlaneObject.transform.parent = _PivotObject.transform;
			var _LocalPosition = mEffectPlaneObject.transform.localPosition;
			_LocalPosition.z = 0;
			mEffectPlaneObject.transform.localPosition = _LocalPosition;

			float _Time = 0;

			// With defaults at 0.5 s: scale 1 + 9 * 0.5 = 5.5, blur 0.8 + 8.4 * 0.5 = 5.0, fade
			// 0.5. From 1 s to 1.5 s only the rotation still changes.
			while (_Time < _EffectLenght)
			{
				if (isSupportCameraEffect)
					_MotionBlur.blurAmount = Mathf.Lerp(_StartBlurAmount, _EndBlurAmount, _Time);

				// Turns -0.5 degrees per frame, not per second, so spin speed follows frame rate.
				_PivotObject.transform.Rotate(Vector3.forward, _RotateSpeed);

				float _Scale = Mathf.Lerp(_StartScale, _EndScale, _Time);
				_PivotObject.transform.localScale = Vector3.one * _Scale;

				_PivotObject.transform.position = Vector3.Lerp(_StartPosition, _TargetPostion, _Time);

				Fad(Mathf.SmoothStep(0f, 1f, _Time));

				yield return null;

				_Time += Time.deltaTime;
			}

			if (isSupportCameraEffect)
				_MotionBlur.enabled = false;
			#endregion

			// Forces full black even when _EffectLenght is under one second and SmoothStep never
			// reaches 1.
			Fad(1);

			//------------------------------------------------------
			ResetPlaneObject(mEffectPlaneObject, 300);
			Destroy(_PivotObject);

			mEffectPlaneObject.SetActive(false);
			Camera.main.clearFlags = CameraClearFlags.Depth;

			if (iOnEffectEnd != null)
				iOnEffectEnd();

			ModuleMessage(GetType().Name, (int)eGeneralMsg.eGM_Action_Start);

			//------------------------------------------------------
			EndPlay();
		}
	}

	IEnumerator RunEncounterFuMo(Action iOnEffectEnd)
	{
		// Black covers the view first; the capture camera skips TransparentFX, so Render still
		// records the scene without the fade plane.
		Fad(1);
		mCamera.Render();

		string iAssetID = "crack_root";

		ITeldatiaAssetModule _TeldatiaAssetModule = FindModule<TeldatiaAssetModule>();

		List<TeldatiaAssetModule.TeldatiaWWW> _LoadList = _TeldatiaAssetModule.LoadMany(iAssetID);
		while (_LoadList.Count > 0)
			yield return null;

		UnityEngine.Object _Object = _TeldatiaAssetModule[iAssetID];

		GameObject _ObjectRoot = new GameObject("EffectObject");
		_ObjectRoot.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 100;
		GameObject _EffectObject = Instantiate(_Object) as GameObject;
		_EffectObject.transform.parent = _ObjectRoot.transform;
		_EffectObject.transform.localPosition = Vector3.zero;

		// frag01 shows the captured frame, and every child whose name contains "frag" gets the
		// same material.
		Transform _Background = _EffectObject.transform.FindChild("frag01");
		_Background.renderer.material.mainTexture = mTexture;

		int _Count = _EffectObject.transform.childCount;
		for (int i = 0; i < _Count; i++)
		{
			Transform _Child = _EffectObject.transform.GetChild(i);
			if (_Child.name.Contains("frag"))
				_Child.renderer.material = _Background.renderer.material;
		}

		_EffectObject.animation.Play();

		while (_EffectObject.animation.isPlaying)
			yield return null;

		Destroy(_ObjectRoot);

		if (iOnEffectEnd != null)
			iOnEffectEnd();
	}

	/// <summary>
	/// Same load, place and play sequence as RunEncounterFuMo, but without a capture or texture.
	/// </summary>
	IEnumerator RunWakeUpFuMo(Action iOnEffectEnd)
	{
		Fad(1);

		string iAssetID = "crack_reburn_root";

		ITeldatiaAssetModule _TeldatiaAssetModule = FindModule<TeldatiaAssetModule>();

		List<TeldatiaAssetModule.TeldatiaWWW> _LoadList = _TeldatiaAssetModule.LoadMany(iAssetID);
		while (_LoadList.Count > 0)
			yield return null;

		GameObject _Object = _TeldatiaAssetModule[iAssetID] as GameObject;

		GameObject _EffectObject = Instantiate(_Object) as GameObject;
		_EffectObject.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 100;
		_EffectObject.animation.Play();

		while (_EffectObject.animation.isPlaying)
			yield return null;

		Destroy(_EffectObject);

		if (iOnEffectEnd != null)
			iOnEffectEnd();
	}

	/// <summary>
	/// A call while isPlaying is set does nothing, and iOnEffectEnd is then never invoked.
	/// </summary>
	IEnumerator FadProcess(float iStartAlpha, float iEndAlpha, float iSpeed = 1, Action iOnEffectEnd = null)
	{
		if (!isPlaying)
		{
			Playing();

			TeldatiaGUIManager.Instance.SetTouchStatus(false);
			TeldatiaGUIManager.Instance.SetCameraEffectOn(true);

			ModuleMessage(GetType().Name, (int)eGeneralMsg.eGM_Action_Start);

			float _Time = 0;

			// Time grows by deltaTime * iSpeed, so a fade lasts about 1 / iSpeed seconds (iSpeed 2
			// gives 0.5 s); iSpeed must be positive for the loop to end.
			while (_Time < 1)
			{
				// Touch blocking and the effect flag are applied again on every frame for the
				// whole fade.
				TeldatiaGUIManager.Instance.SetTouchStatus(false);
				TeldatiaGUIManager.Instance.SetCameraEffectOn(true);
				Fad(Mathf.SmoothStep(iStartAlpha, iEndAlpha, _Time));

				yield return null;
				_Time += Time.deltaTime * iSpeed;
			}

			// The last loop frame uses t below 1, so the end alpha is set explicitly.
			Fad(iEndAlpha);

			if (iOnEffectEnd != null)
				iOnEffectEnd();

			ModuleMessage(GetType().Name, (int)eGeneralMsg.eGM_Action_Stop);

			TeldatiaGUIManager.Instance.SetCameraEffectOn(false);
			TeldatiaGUIManager.Instance.SetTouchStatus(true);

			EndPlay();
		}
	}

	/// <summary>
	/// Changes only the alpha of the black plane: 0 is clear, 1 is opaque.
	/// </summary>
	void Fad(float iValue)
	{
		var _Color = mFadPlaneObject.renderer.material.color;
		_Color.a = iValue;
		mFadPlaneObject.renderer.material.color = _Color;
	}

	void Playing()
	{
		isPlaying = true;
	}

	void EndPlay()
	{
		isPlaying = false;
	}

	void ResetPlaneObject(GameObject iObject, int iCameraDistance)
	{
		iObject.transform.parent = Camera.main.transform;
		iObject.transform.rotation = Quaternion.identity;
		iObject.transform.Rotate(new Vector3(90, 180, 0));
		// The camera's world forward vector times iCameraDistance is used as the local position.
		iObject.transform.localPosition = Camera.main.transform.forward * iCameraDistance;
		iObject.transform.localScale = mPlaneObjectDefaultScale;
	}

	GameObject CreatePlaneObject(string iName, string iShaderName, int iCameraDistance)
	{
		GameObject _PlaneObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
		_PlaneObject.name = iName;
		_PlaneObject.transform.localScale = mPlaneObjectDefaultScale;
		_PlaneObject.renderer.material.shader = Shader.Find(iShaderName);
		_PlaneObject.layer = LayerMask.NameToLayer("TransparentFX");
		_PlaneObject.transform.parent = Camera.main.transform;
		// The cube primitive serves as a flat plane; its collider is removed so it has no
		// collision.
		Destroy(_PlaneObject.collider);
		ResetPlaneObject(_PlaneObject, iCameraDistance);

		return _PlaneObject;
	}

	void Update()
	{
	}

	void OnDestroy()
	{
		if (mEffectPlaneObject != null)
			Destroy(mEffectPlaneObject);

		if (mFadPlaneObject != null)
			Destroy(mFadPlaneObject);

		if (mCameraObject != null)
			Destroy(mCameraObject);
	}

	#region API

	public void MotionBlurAndFadOut(Vector3 iTargetPosition, Action iOnEffectEnd)
	{
		CheckSupport();
		StartCoroutine(MotionBlurProcess(iTargetPosition, iOnEffectEnd));
	}

	public void EncounterFuMo(Action iOnEffectEnd)
	{
		CheckSupport();
		StartCoroutine(RunEncounterFuMo(iOnEffectEnd));
	}

	public void WakeUpFuMo(Action iOnEffectEnd)
	{
		CheckSupport();
		StartCoroutine(RunWakeUpFuMo(iOnEffectEnd));
	}

	/// <summary>
	/// FadIn goes from black (alpha 1) to clear; FadOut goes the other way.
	/// </summary>
	public void FadIn(float iSpeed = 1, Action iOnEffectEnd = null)
	{
		CheckSupport();
		StartCoroutine(FadProcess(1f, 0f, iSpeed, iOnEffectEnd));
	}

	public void FadOut(float iSpeed = 1, Action iOnEffectEnd = null)
	{
		CheckSupport();
		StartCoroutine(FadProcess(0f, 1f, iSpeed, iOnEffectEnd));
	}

	public void CheckSupport()
	{
		isSupportCameraEffect = dataCenter.isSupportCameraEffect;
	}

	/// <summary>
	/// Needs Start to have created the fade plane, or mFadPlaneObject is null.
	/// </summary>
	public void SetFadActive(bool value)
	{
		mFadPlaneObject.SetActive(value);
	}
	#endregion
}
