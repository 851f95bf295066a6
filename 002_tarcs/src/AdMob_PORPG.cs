/*
 * Gives single-instance access to this component. The first read of instance, while nothing is
 * stored, creates a new GameObject with the component on it and keeps a reference to it. Later
 * reads return that stored component. Awake and ShowBanner have empty bodies, so reading instance
 * creates the object and does nothing else.
 */
using UnityEngine;
using Prime31;

public class AdMob_PORPG : MonoBehaviour
{
	//----------------------------------------------------------------
	//定数
	//----------------------------------------------------------------
	private const int const_Bounds = 2;

	//----------------------------------------------------------------
	//非公開情報
	//----------------------------------------------------------------
	//唯一のインスタンス
	static private AdMob_PORPG   m_inst;

	//画像リクエスト回数
	private int   mRequest_Count;

	//初めてリクエスト前判定用
    bool mIsJustAfterFirst_init = true;


	//----------------------------------------------------------------
	//プロパティ
	//----------------------------------------------------------------
	/// <summary>
	/// インスタンス（外部から作る必要無し）
	/// </summary>
	public static AdMob_PORPG instance
	{
		get
		{
			//存在しなかったら作る
			if (m_inst == null)
			{
				// Unity's == treats a destroyed component as null. If this object is destroyed,
				// for example by a scene load, the next read builds a new one.
				GameObject work = new GameObject("AdMob_PORPG");
				m_inst = work.AddComponent<AdMob_PORPG>();
			}
			return m_inst;
		}
	}

	//----------------------------------------------------------------
	//関数
	//----------------------------------------------------------------
	// Use this for initialization
	void Awake()
	{
	}
	

	//----------------------------------------------------------------
	/// <summary>
	/// バナー
	/// </summary>
	//----------------------------------------------------------------
	public void ShowBanner()
	{
	}
}
