/// <summary>
/// 跑馬燈
/// </summary>
using UnityEngine;
using System.Collections;

public class Marquees : MonoBehaviour
{
	#region 欄位
	
	/// <summary>
	/// With a seed of 1, the text moves 100 units per second of real time.
	/// </summary>
	private const float fixed_rate = 100f;				// 固定速率
	
	/// <summary>
	/// When this is set, Start points endDelegate at Play, so each finished run starts the next and
	/// the text loops.
	/// </summary>
	public bool isDemoPlay = false;						// 示範播放
	public float startPosX;								// 初始位置(X)
	public float seed;									// 速率
	/// <summary>
	/// This is the extra distance, beyond the text's own measured width, that the text travels
	/// before the run ends.
	/// </summary>
	public float width = 0f;							// 寬度
	public System.Action endDelegate;					// 結束委派
	
	private TeldatiaUIText uiText;							// TeldatiaUIText元件
	private GUIStyle guiStyle = new GUIStyle();			// GUIStyle
	private GUIContent guiContent = new GUIContent();	// GUIContent
	
	#endregion
	
	#region 方法
	
	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
		// 設定字型
		this.guiStyle.font = this.gameObject.GetComponent<TextMesh>().font;
		
		// 取得AuerUIText
		uiText = this.gameObject.GetComponent<TeldatiaUIText>();
		
		// 是否為示範播放
		if (this.isDemoPlay)
		{
			// 設定結束委派為重播
			this.endDelegate = new System.Action(this.Play);
			
			// 執行播放
			this.Play();
		}
	}

	/// <summary>
	/// 播放
	/// </summary>	
	public void Play()
	{	
		// 所欲跑馬燈物件檢查
		if (this.uiText == null || string.IsNullOrEmpty(this.uiText.textMember[0].attentionData))
		{
			// Nothing plays without a TeldatiaUIText component or with empty first text.
			return;
		}
		StartCoroutine(PlayHandle());
	}
	
	/// <summary>
	/// 播放控制
	/// </summary>
	/// <returns></returns>
	IEnumerator PlayHandle()
	{
		// 設定位置
		this.gameObject.transform.localPosition =
			new Vector3(this.startPosX, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		
		// 控制
		Vector3 currentPos = this.gameObject.transform.localPosition;
		guiContent.text = this.uiText.textMember[0].attentionData;
		// This is the end point. For example, startPosX 300, width 200 and a measured text width
		// of 150 give -50, which is a run of 350 units.
		float dist = startPosX - (width + guiStyle.CalcSize(guiContent).x);

		while (true)
		{
            // 等待一禎
            yield return null;

			// 依TimeScale進度移動物件
			float tempTimeScale = Time.timeScale == 0 ? 1f : Time.timeScale;
			// deltaTime already includes timeScale, so dividing by it keeps the speed constant in
			// real time. A timeScale of 0 is treated as 1 to avoid dividing by zero; deltaTime is
			// then 0, so the text pauses.
			this.gameObject.transform.Translate(Vector3.left * Time.deltaTime * Marquees.fixed_rate * this.seed * (1 / tempTimeScale));
			currentPos = this.gameObject.transform.localPosition;

			// 當位置在初始位置到達馬燈物件X軸座標時
			if (currentPos.x <= dist)
			{
				// 呼叫結束委派
				if (this.endDelegate != null)
				{
					this.endDelegate();
				}
				
				break;
			}
		}
	}

	#endregion
}
