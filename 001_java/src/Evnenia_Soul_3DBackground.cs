/*
 * Drives the 3D scene behind soul-card drawing: three soul-ball stones, seven result animations, a
 * "pishow" animator, a background and a partner model. DoStart resolves named children into
 * m_objectList, caches each stone's "soulball_root" child with its PlayNextAnimationEvent and each
 * result object's AnimationFinishedEvent, and registers the instance in SafeManager. Before
 * calling ShowDrawAnimation, callers pick a stone with SetNowIndexAttribute, set
 * IndexOfAnimateDrawResult and assign AnimFinishedHandler. When the result animation finishes, or
 * StopDrawCardAnimation runs, DrawFinisheHandler calls that handler once and clears it. Partner
 * methods load a 3D model into the partner_target slot, play its clips and rotate it.
 */
using UnityEngine;
using System.Collections;
using System;

using Random = UnityEngine.Random;

public class Evnenia_Soul_3DBackground : Evnenia_Base_Display, IDataCenterAdhesives
{
    public delegate void delAnimFinishedEvent();

    /// <summary>
    /// Entries 0 to 6 are the result objects, in the same order as ResultAnimation and the cached
    /// AnimationFinishedEvent array. The three soulball entries (7 to 9) are consecutive, so
    /// IndexOfSoulBall_01 plus a stone index 0 to 2 reaches each stone.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        BlackOfDrawSoulCard = 0,
        WhiteOfDrawSoulCard,
        GreenOfDrawSoulCard,
        BlueOfDrawSoulCard,
        PurpleOfDrawSoulCard,
        GetItemOfDrawResult,
        TenDrawResul,

        soulball_01,
        soulball_02,
        soulball_03,
        partner_target,

        background,
        pishow,
		
		MAX,
    }

    public const string PiShow_Draw_Animation_Name = "getball";
    public const string BallBodyName = "soulball_root";
    public const string BallInto = "soulball_into";
    public const string BallStanby = "soulball_standby";
    public const string BallBomb = "soulball_bomb";
    public const string BallOut = "soulball_out";
    public const string BallBomb_01 = "soulball_bomb_01";
    public const string BallBomb_02 = "soulball_bomb_02";
    public const string BallBomb_03 = "soulball_bomb_03";

    /// <summary>
    /// Base slot 7. Adding the stone index gives 7, 8 or 9.
    /// </summary>
    private byte IndexOfSoulBall_01 = (byte)eObjName.soulball_01;

    /// <summary>
    /// Matches the seven result entries and the length of ResultAnimation. DoStart reads this many
    /// leading slots of m_objectList.
    /// </summary>
    private const byte AmountOfDrawResult = 7;

    GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    private GameObject[] aryOfSoulBallRoot = new GameObject[3];
    private GameObject[] Partner3DModel = new GameObject[1];
    private PlayNextAnimationEvent[] aryOfBallRootComponent_PlayNextAnimationEvent = new PlayNextAnimationEvent[3];
    private AnimationFinishedEvent[] aryOfResultAnimationGameObjComponent_AnimationFinishedEvent = new AnimationFinishedEvent[7];

    #region StoneShowAnimation
    /// <summary>
    /// Indexed by stone 0 to 2. MoveToUsed is played on a stone's container when it is selected,
    /// and MoveToDefault when the stones enter.
    /// </summary>
    private string[] MoveToUsed = new string[] { 
        "soulball_ready_anime_02_a",
        "soulball_ready_anime_04_a",
        "soulball_ready_anime_05_a"
    };
    private string[] MoveToDefault = new string[]{
        "soulball_ready_anime_02_b",
        "soulball_ready_anime_04_b",
        "soulball_ready_anime_05_b"
    };
    #endregion

    #region DrawSoulCardAnimation
    /// <summary>
    /// Indexed by IndexOfAnimateDrawResult, so entry n is the clip for result object n.
    /// </summary>
    private string[] ResultAnimation = new string[]{
        "card_result_gray_anime",
        "card_result_white_anime",
        "card_result_green_anime",
        "card_result_blue_anime",
        "card_result_purple_anime",
        "item_result_white_anime",
        "tendraw_result_anime"
    };
    #endregion

    public delAnimFinishedEvent AnimFinishedHandler;

    /// <summary>
    /// Chooses the background clip in PlayBackGroundAnimation: fade when true, default when false.
    /// </summary>
    private bool isShowAnimation = false;

    private bool isTenDrawAgain = false;

    /// <summary>
    /// While true, ShowOutBall leaves the selected stone in place.
    /// </summary>
    public bool isEnterDrawSoulCard = false;

    public long timeFormatOfLongForNextNormalDraw = 0;
    public long timeFormatOfLongForNextUltimatelyDraw = 0;
    public int lastOfeSoulPageType = 0;

    /// <summary>
    /// Kept in 0 to 2 by SetNowIndexAttribute. Index 2 is the stone IsTenDrawBeClick tests for.
    /// </summary>
    private byte IndexOfStoneBeClick = 0;
    /// <summary>
    /// Not range-checked here. ShowDrawAnimation and StopDrawCardAnimation index arrays of length 7
    /// with it, so values above 6 throw IndexOutOfRangeException.
    /// </summary>
    public byte IndexOfAnimateDrawResult;

    private Partner Partner_Data;

    #region Soul 3D
    #region IDataCenterAdhesives

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        this.SetUpData(iDataCenter, iAttentionData, iTargetObject);
        this.FindGameObject<Transform>(ref m_objectList, iTargetObject);

        for(byte i = 0; i < 3;i++)
        {
            // The ball body is the "soulball_root" child of each stone container. Its animation
            // component carries the into, standby, bomb and out clips.
            aryOfSoulBallRoot[i] = m_objectList[IndexOfSoulBall_01 + i].transform.FindChild(BallBodyName).gameObject;
            aryOfBallRootComponent_PlayNextAnimationEvent[i] = aryOfSoulBallRoot[i].GetComponent<PlayNextAnimationEvent>();
        }

        // Relies on result objects occupying slots 0 to 6.
        for (byte i = 0; i < AmountOfDrawResult;i++ )
        {
            aryOfResultAnimationGameObjComponent_AnimationFinishedEvent[i] = m_objectList[i].GetComponent<AnimationFinishedEvent>();
        }

        Partner3DModel[0] = m_objectList[(byte)eObjName.partner_target];

        m_objectList[(byte)eObjName.pishow].SetActive(false);

        // Lets other code fetch this instance. DoDestroy keeps the entry when the pending back
        // command is the soul page.
        SafeManager.Instance.Set("Soul_3D_BackGround_Evnenia", this);

        // Each of the three stones gets the tutorial button component.
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(byte)eObjName.soulball_01]);
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(byte)eObjName.soulball_02]);
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(byte)eObjName.soulball_03]);
    }
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData) { }
    /// <summary>
    /// The registration is removed unless the stored back command equals UI_Global_Soul.ToString(),
    /// so the instance stays reachable when returning to the soul page.
    /// </summary>
    public void DoDestroy() 
    {
        String cBackPage = (String)SafeManager.Instance.Get("UI_Global_Back_Command");
        if (cBackPage != UI_CommandEnum.UI_Global_Soul.ToString())
        {
            SafeManager.Instance.Remove("Soul_3D_BackGround_Evnenia");
        }
    }

    #endregion

    #region Event's handle of message

    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // Broadcast is matched, but no message code does anything.
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.Broadcast:
                break;

        }

    }

    #endregion

    #region Variables's handle
    /// <summary>
    /// A byte can't be negative, so only values of 3 or more are rejected, with
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void SetNowIndexAttribute(byte index)
    {
        if (index >= 3)
            throw new ArgumentOutOfRangeException("This index is not exit for drawing SoulCard!");

        IndexOfStoneBeClick = index;
    }
    public byte GetNowIndexAttribute()
    {
        return IndexOfStoneBeClick;
    }
    public void SetIsTenDrawAgainForAttribute(bool state)
    {
        isTenDrawAgain = state;
    }
    public bool GetIsTenDrawAgain()
    {
        return isTenDrawAgain;
    }
    public bool IsTenDrawBeClick()
    {
        return IndexOfStoneBeClick == 2;
    }
    public void SetNowIsPlayingAnimationAttribute(bool state)
    {
        isShowAnimation = state;
    }
    #endregion

    #region Animation's handle

    #region Soul Stone Entrance`s Handle
    public void ShowBallInto()
    {
        // For each stone, the container plays its return clip while the ball body plays the entry
        // clip and then queues standby.
        for (byte i = 0; i < 3; i++)
        {
            m_objectList[IndexOfSoulBall_01 + i].animation.Play(MoveToDefault[i]);
            aryOfSoulBallRoot[i].animation.Play(BallInto);
            aryOfSoulBallRoot[i].animation.PlayQueued(BallStanby);
        }
    }

    public void ShowOutBall()
    {
        for (byte i = 0; i < 3; i++)
        {
            // The selected stone is skipped only while isEnterDrawSoulCard is true. Otherwise all
            // three play the out clip.
            if (i == IndexOfStoneBeClick && isEnterDrawSoulCard)
                continue;

            aryOfSoulBallRoot[i].animation.Play(BallOut);
        }
    }

    public void ShowWaitingAnimationOfStoneBeClick()
    {
        // In the ten-draw-again case, stone 2 replays its entry clip with bomb_01 queued after it.
        // The move and bomb_02 below still use IndexOfStoneBeClick.
        if (isTenDrawAgain)
        {
            aryOfSoulBallRoot[2].animation.Play(BallInto);
            aryOfSoulBallRoot[2].animation.PlayQueued(BallBomb_01);
        }
        else
        {
            aryOfSoulBallRoot[IndexOfStoneBeClick].animation.Play(BallBomb_01);
        }

        m_objectList[IndexOfSoulBall_01 + IndexOfStoneBeClick].animation.Play(MoveToUsed[IndexOfStoneBeClick]);
        // Queued, so it starts after bomb_01 ends.
        aryOfSoulBallRoot[IndexOfStoneBeClick].animation.PlayQueued(BallBomb_02);
    }
    #endregion

    #region Soul Draw Card's Animation
    public Animation GetNowSoulBallAnimation()
    {
        return aryOfSoulBallRoot[IndexOfStoneBeClick].animation;
    }

    /// <summary>
    /// Every check below runs before any draw clip starts, but the background clip has already been
    /// played by then. For example, with stone 1 and result 3, stone 1 plays bomb_03, its
    /// PlayNextAnimationEvent is given m_objectList[3] and "card_result_blue_anime", and result 3's
    /// finish event is wired to DrawFinisheHandler.
    /// </summary>
    public void ShowDrawAnimation()
    {
        PlayBackGroundAnimation();

        Animator cShowTarget = m_objectList[(byte)eObjName.pishow].GetComponent<Animator>();
        PlayNextAnimationEvent cNextAnimCompoent = aryOfBallRootComponent_PlayNextAnimationEvent[IndexOfStoneBeClick];
        AnimationFinishedEvent cBackGouundCompoent = aryOfResultAnimationGameObjComponent_AnimationFinishedEvent[IndexOfAnimateDrawResult];

        if (cShowTarget == null)
        {
            throw new NullReferenceException("GameObject of PiShow's Component of Animator is not exist!!!");
        }

        if (cNextAnimCompoent == null)
        {
            throw new Exception("nextAnim's component of PlayNextAnimationEvent is Null!");
        }

        if (cBackGouundCompoent == null)
        {
            throw new Exception("AnimFinishedEvent is Null");
        }

        if (AnimFinishedHandler == null)
        {
            throw new Exception("AnimFinishedHandler is Null");
        }

        cShowTarget.Play(PiShow_Draw_Animation_Name);

        aryOfSoulBallRoot[IndexOfStoneBeClick].animation.Play(BallBomb_03);

        cNextAnimCompoent.animationObj = m_objectList[IndexOfAnimateDrawResult];
        cNextAnimCompoent.animationName = ResultAnimation[IndexOfAnimateDrawResult];

        cBackGouundCompoent.EventHandler = DrawFinisheHandler;
    }

    /// <summary>
    /// Clearing animationName on the selected stone's PlayNextAnimationEvent leaves it no clip
    /// name. The result object is hidden and the finish handler runs at once, so
    /// AnimFinishedHandler must still be set or this throws.
    /// </summary>
    public void StopDrawCardAnimation()
    {
        aryOfBallRootComponent_PlayNextAnimationEvent[IndexOfStoneBeClick].animationName = null;
        m_objectList[IndexOfAnimateDrawResult].SetActive(Switch.Close);

        DrawFinisheHandler();
    }
    #endregion

    #region Background's Animation
    public void PlayBackGroundAnimation()
    {
        if(isShowAnimation)
        {
            m_objectList[(byte)eObjName.background].animation.Play("soul_background_fade");
        }
        else
        {
            m_objectList[(byte)eObjName.background].animation.Play("soul_background_default");
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Throws if no handler is set. The handler runs before the background clip is chosen, so a
    /// SetNowIsPlayingAnimationAttribute call inside it decides fade or default. Clearing the
    /// handler afterwards makes a second call throw until a new handler is assigned.
    /// </summary>
    public void DrawFinisheHandler()
    {
        if (AnimFinishedHandler == null)
        {
            throw new NullReferenceException("delegate's Method is Null");
        }

        AnimFinishedHandler();
        PlayBackGroundAnimation();

        this.AnimFinishedHandler = null;
    }

    public void SetPiShowVisible(bool iShow)
    {
        m_objectList[(int)eObjName.pishow].SetActive(iShow);
    }

    #region Partner Handle
    public void SetPartnerModel(Partner iPartner, string iPackID)
    {
        Partner_Data = iPartner;

        GameObject[] iObjectList = new GameObject[1];
        iObjectList[0] = m_objectList[(int)eObjName.partner_target];

        // The model comes from the first pack equip. Slot 1 is read as the pendant; "-1" is passed
        // when that slot is empty, and for the model when there is no first equip.
        Equip cEquip = DC.GetEquip(Partner_Data.pack_equip_id[0]);

        // The pendant string combines the pendant's role texture and the partner ID as
        // "texture_partnerID".
        Equip cPendant = iPartner.equips[1];
        string cpendantAss = cPendant != null
                                 ? string.Format("{0}_{1}", cPendant.detail.assetRoleTexture, iPartner.detail.partnerID)
                                 : "-1";

        TeldatiaThread.Start(CreatePartner(m_objectList[(int)eObjName.partner_target], iPackID, Partner_Data.detail.dollSetting,
                    (cEquip != null) ? cEquip.detail.assetModel : "-1", (cEquip != null) ? cEquip.detail.assetVFX : "-1", cpendantAss,
                    delegate(GameObject iPartnerTarget) {

                        // The slot is replaced with the created model, so later partner methods
                        // act on it.
                        m_objectList[(int)eObjName.partner_target] = iPartnerTarget;

                        // 飄浮掛件
                        SoulAroundRootScript.Attach(m_objectList[(int)eObjName.partner_target], iPartner);

                        m_objectList[(int)eObjName.partner_target].animation.Play(Partner_Data.detail.dollSetting.animIdle2);

                    }));
    }
    #region IDataCenterAdhesives

    public void AddPartnerFinished()
    {
    }

    #endregion
    #endregion
    #endregion

    #region 外型比對中的特殊屬性與方法

    public void SetPartnerHide()
    {
        m_objectList[(int)eObjName.partner_target].SetActive(false);
    }

    public void PlayModelAnimation(string iAnimName = "")
    {
        ArrayList animation  = new ArrayList();
        String       cStanbyName = string.Empty;

        // Both the partner slot and its Animation component must exist, or nothing plays.
        if ((null != m_objectList[(int)eObjName.partner_target]) && (null != m_objectList[(int)eObjName.partner_target].GetComponent <Animation>()))
        {
            foreach (AnimationState _AnimationState in m_objectList[(int)eObjName.partner_target].animation)
            {
                // Collects every clip whose name contains "attack" or "victory" as a candidate to
                // play.
                if (_AnimationState.name.Contains("attack") || _AnimationState.name.Contains("victory"))
                {
                    animation.Add(_AnimationState.name);
                }

                // When several clip names contain "standby", the last one enumerated is kept.
                if (_AnimationState.name.Contains("standby"))
                {
                    cStanbyName = _AnimationState.name;
                }
            }

            if (iAnimName == String.Empty)
            {
                // Random.Range on ints excludes the upper bound, so any matching clip may be
                // picked. With no matches no clip is played.
                if (animation.Count > 0)
                    m_objectList[(int)eObjName.partner_target].animation.Play((String)animation[Random.Range(0, animation.Count)]);
                m_objectList[(int)eObjName.partner_target].animation.PlayQueued(cStanbyName);
            }
            else
            {
                // A named clip plays directly, and the standby clip is queued after it, as in the
                // random case.
                m_objectList[(int)eObjName.partner_target].animation.Play(iAnimName);
                m_objectList[(int)eObjName.partner_target].animation.PlayQueued(cStanbyName);
            }
        }
    }

    /// <summary>
    /// Does nothing when the partner slot is empty. Otherwise it plays idle3 and queues idle2,
    /// reading both from Partner_Data, which SetPartnerModel assigns.
    /// </summary>
    public void PlayClickAnimation()
    {
        if (null == m_objectList[(int)eObjName.partner_target])
            return;

        m_objectList[(int)eObjName.partner_target].animation.Play(Partner_Data.detail.dollSetting.animIdle3);
        m_objectList[(int)eObjName.partner_target].animation.PlayQueued(Partner_Data.detail.dollSetting.animIdle2);
    }

	public void PartnerRotation(float distance)
	{
        var cPartner = m_objectList[(int)eObjName.partner_target];
        if (null == cPartner)
			return;
	
        // Rotates about the Y axis by distance degrees. Positive and negative values turn in
        // opposite directions.
        cPartner.transform.Rotate(new Vector3(0, distance));
	}
	#endregion

	#region Override base methed

	/// <summary>
	/// The scene names soulball_02, soulball_04 and soulball_05 fill the stone slots 01, 02 and 03
	/// in that order, matching the clip suffixes in MoveToUsed. Any other name gives None (-1).
	/// </summary>
	protected override int GetEnumFromString(string inStr)
	{
		switch(inStr)
		{			
			case "card_result_black" :				return (int)eObjName.BlackOfDrawSoulCard;
            case "card_result_white" :				return (int)eObjName.WhiteOfDrawSoulCard;
            case "card_result_green":				return (int)eObjName.GreenOfDrawSoulCard;
            case "card_result_blue":				return (int)eObjName.BlueOfDrawSoulCard;
			
            case "card_result_purple":				return (int)eObjName.PurpleOfDrawSoulCard;
			
            case "item_result":						return (int)eObjName.GetItemOfDrawResult;
			
            case "tendraw_result":					return (int)eObjName.TenDrawResul;
            case "soulball_02":						return (int)eObjName.soulball_01;
            case "soulball_04":						return (int)eObjName.soulball_02;
            case "soulball_05":						return (int)eObjName.soulball_03;
			case "PartnerTarget":					return (int)eObjName.partner_target;
			
			case "background":						return (int)eObjName.background;
			case "pishow":							return (int)eObjName.pishow;			
			
			default :								return (int)eObjName.None;
		}
	}
	#endregion
}
