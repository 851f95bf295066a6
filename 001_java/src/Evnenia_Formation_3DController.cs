/*
 * Plays the formation screen's 3D scene. DoStart caches scene objects and the ten level models,
 * registers itself with SafeManager and starts the standby loop for the current teacher level.
 * Level-up and standby animations are named from a two-digit level, and m_PlayLevel remembers the
 * last one for IsAnimationStateLoop. ShowNewFormationAnimation runs a camera sequence whose
 * FormationLevelUpFinished handler moves from OnCameraEventFirst to OnCameraEventNext, with an
 * eight-second timer as a fallback. mBattleEffectFinishedEvent is cleared once invoked, so
 * whichever of the two triggers comes second does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_Formation_3DController: Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Formatted with a two-digit level: level 5 gives "lv05_into" and "lv05_standby".
	/// </summary>
	private const string IntoAnimationName		= "lv{0}_into";
	private const string StandbyAnimationName	= "lv{0}_standby";											

	public enum eObjName
	{
		None				= -1,
		Animation_Root,	
		battle_array_Object,
		light,
		Camera,
		MAX
	}
	
	public enum eObjLevel
	{
		None				= -1,
		Lv1_Object,
		Lv2_Object,
		Lv3_Object,
		Lv4_Object,
		Lv5_Object,
		Lv6_Object,
		Lv7_Object,
		Lv8_Object,
		Lv9_Object,
		Lv10_Object,
		MAX
	}


	/// <summary>
	/// Indexed by eObjName and filled in DoStart through GetEnumFromString.
	/// </summary>
	protected GameObject[] m_objectList			= new GameObject[(int) Evnenia_Formation_3DController.eObjName.MAX];

    /// <summary>
    /// Paired by index with m_LevelList: entry i is the asset for slot eObjLevel i, and the names
    /// match those GetLevelFromString accepts.
    /// </summary>
    private string[] LevelObjectAssetID = new string[]{"formation_lv01","formation_lv02","formation_lv03","formation_lv04","formation_lv05",
    					  "formation_lv06","formation_lv07","formation_lv08","formation_lv09","formation_lv10"};
	private GameObject[] m_LevelList= new GameObject[(int) Evnenia_Formation_3DController.eObjLevel.MAX];
	private int m_PlayLevel = 0;												
	
	/// <summary>
	/// A token raised on each ShowNewFormationAnimation call. A delayed fallback only fires if no
	/// newer sequence has started since.
	/// </summary>
	private int mBattleEffectNumber = 0;
	private string mBattleEffectName = string.Empty;
	private string mBattleEffectSound = string.Empty;
	private System.Action mBattleEffectFinishedEvent;


	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		SetUpData(iDataCenter, iAttentionData, iTargetObject);

		// Both arrays are filled by passing a name-to-slot mapper; a name the mapper does not know
		// maps to None (-1).
		this.FindGameObject<Transform>(ref m_objectList, iTargetObject, GetEnumFromString);
		this.FindGameObject<Transform>(ref m_LevelList, iTargetObject, GetLevelFromString);
		LoadAllLevelUpObject();
		
		SafeManager.Instance.Set("Formation_3D_Evnenia", this);

		FormationTeacherData fdateach = DC.formationService.FormationTeacherNow;
		// The current teacher's formationTeacherID is used directly as the standby level.
		PlayAnimationStandby(fdateach.formationTeacherID);
	}

	public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
	}
	
	public void DoDestroy()
	{
        // Dropping the callback turns a later camera event or the delayed fallback into a no-op,
        // because OnCameraEventNext only acts when the callback is set.
        mBattleEffectFinishedEvent = null;
	}


    private void LoadAllLevelUpObject()
    {
		
        TeldatiaThread.Start(ChangeIconList(LevelObjectAssetID,m_LevelList,false,null,true));
        TeldatiaDebug.LogWarning(m_LevelList);
    }

	public void PlayAnimationLevelUp(int iIndex, FormationLevelUpFinished.delEventHandler iLevelUpFinishEvent)
	{
		// m_PlayLevel is updated here too, so IsAnimationStateLoop afterwards tests for the
		// standby state of this level.
		string animationName 	= string.Format(IntoAnimationName, iIndex.ToString(@"D2") );
		m_PlayLevel				= iIndex;
        TeldatiaDebug.LogWarning(animationName);

		m_objectList[(int)Evnenia_Formation_3DController.eObjName.Animation_Root].GetComponent<FormationLevelUpFinished>().EventHandler = iLevelUpFinishEvent;
		m_objectList[(int)Evnenia_Formation_3DController.eObjName.Animation_Root].GetComponent<Animator>().Play(animationName);
	}

	public void PlayAnimationStandby(int iIndex)
	{
		string animationName 	= string.Format(StandbyAnimationName, iIndex.ToString(@"D2") );
		m_PlayLevel				= iIndex;
		m_objectList[(int)Evnenia_Formation_3DController.eObjName.Animation_Root].GetComponent<Animator>().Play(animationName);
	}

	public bool IsAnimationStateLoop()
	{
		if (m_objectList[(int) Evnenia_Formation_3DController.eObjName.Animation_Root] != null)
		{
			Animator animator 		= m_objectList[(int)Evnenia_Formation_3DController.eObjName.Animation_Root].GetComponent<Animator>();
			AnimatorStateInfo aniInfo = animator.GetCurrentAnimatorStateInfo(0);
			
			// Animator state names carry the layer name as a prefix. For a layer named "Base
			// Layer" and level 3 it checks "Base Layer.lv03_standby", and the result is true only
			// while that state is current on layer 0.
			string animationName 	= string.Format("{1}.lv{0}_standby", m_PlayLevel.ToString(@"D2"), animator.GetLayerName(0) );
			return aniInfo.IsName(animationName);
		}
		return false;
	}


	public void ShowNewFormationAnimation(FormationData iFormationData, System.Action iFunc)
	{
        mBattleEffectName = iFormationData.assetModel;
        mBattleEffectSound = iFormationData.sndModel;
        mBattleEffectFinishedEvent = iFunc;


        m_objectList[(int)Evnenia_Formation_3DController.eObjName.Camera].GetComponent<FormationLevelUpFinished>().EventHandler
			= OnCameraEventFirst;
		m_objectList[(int)eObjName.Camera].animation.Play();

		// Clears the formation layer's bit from the camera's culling mask, which hides that layer
		// during the sequence; & 0x1F keeps the shift within 0–31. OnCameraEventNext sets the bit
		// again.
		m_objectList[(int)Evnenia_Formation_3DController.eObjName.Camera].GetComponent<Camera>().cullingMask &= ~(1 << (LayerMask.NameToLayer(@"formation") & 0x1F));
		m_objectList[(int)Evnenia_Formation_3DController.eObjName.light].animation.Play();
		
        // Pre-increments the token and hands the new value to the timer. After two quick calls the
        // first timer holds 1 while the field is 2, so only the second timer can fire.
        TeldatiaThread.Start(OnCameraEventDelay(mBattleEffectNumber += 1));
	}

    public void OnCameraEventFirst()
    {
        GameObject[] _objList = new GameObject[] { m_objectList[(int)Evnenia_Formation_3DController.eObjName.battle_array_Object] };
        // The callback copies the loaded object back from _objList into m_objectList before
        // playing its "start" state. The sound starts at once, without waiting for the load.
        TeldatiaThread.Start(ChangeIconList(new string[] { mBattleEffectName }, _objList, false, () =>
        {
            m_objectList[(int)Evnenia_Formation_3DController.eObjName.battle_array_Object] = _objList[0];
            m_objectList[(int)Evnenia_Formation_3DController.eObjName.battle_array_Object].GetComponent<Animator>().Play("start");
        },true));
        PlaySE(mBattleEffectSound);

        // Re-pointing the handler makes the camera's next event finish the sequence instead of
        // repeating this step.
        m_objectList[(int)Evnenia_Formation_3DController.eObjName.Camera].GetComponent<FormationLevelUpFinished>().EventHandler = OnCameraEventNext;
    }

	public void OnCameraEventNext()
	{
        if (mBattleEffectFinishedEvent != null)
        {
            if (m_objectList[(int)Evnenia_Formation_3DController.eObjName.Camera] != null)
            {
                // Restores the formation layer bit cleared in ShowNewFormationAnimation, but only
                // while a callback is still pending.
                m_objectList[(int)Evnenia_Formation_3DController.eObjName.Camera].GetComponent<Camera>().cullingMask |= 1 << (LayerMask.NameToLayer(@"formation") & 0x1F);
            }
			mBattleEffectFinishedEvent();
        }

        mBattleEffectFinishedEvent = null;
	}

	private IEnumerator OnCameraEventDelay(int iEffectIndex)
	{
		// Fallback: if no camera event has finished the sequence within eight seconds, finish it
		// here.
		yield return new WaitForSeconds(8);

		if (iEffectIndex == mBattleEffectNumber)
		{
			OnCameraEventNext();
		}
	}

	protected int GetLevelFromString(string inStr)
	{
		switch (inStr)
		{
		case @"formation_lv01":		return (int)eObjLevel.Lv1_Object;
		case @"formation_lv02":		return (int)eObjLevel.Lv2_Object;
		case @"formation_lv03":		return (int)eObjLevel.Lv3_Object;
		case @"formation_lv04":		return (int)eObjLevel.Lv4_Object;
		case @"formation_lv05":		return (int)eObjLevel.Lv5_Object;
		case @"formation_lv06":		return (int)eObjLevel.Lv6_Object;
		case @"formation_lv07":		return (int)eObjLevel.Lv7_Object;
		case @"formation_lv08":		return (int)eObjLevel.Lv8_Object;
		case @"formation_lv09":		return (int)eObjLevel.Lv9_Object;
		case @"formation_lv10":		return (int)eObjLevel.Lv10_Object;
		}
		// Any other name yields None (-1).
		return (int)Evnenia_Formation_3DController.eObjLevel.None;
	}

	protected override int GetEnumFromString(string inStr)
	{
		switch (inStr)
		{
		case @"formation_root":		return (int)Evnenia_Formation_3DController.eObjName.Animation_Root;
		case @"battle_array":		return (int)Evnenia_Formation_3DController.eObjName.battle_array_Object;
		case @"Directional light":	return (int)Evnenia_Formation_3DController.eObjName.light;
		case @"Formation_camera":	return (int)Evnenia_Formation_3DController.eObjName.Camera;
		}
		return (int)Evnenia_Formation_3DController.eObjName.None;
	}
}
