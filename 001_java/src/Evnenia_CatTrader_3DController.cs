/*
 * Drives a 3D cat trader scene that a host component starts through DoStart and ends through
 * DoDestroy. DoStart fills m_objectList (GetEnumFromString maps the child named "cat_root" to the
 * CatModel_Parent slot), caches that parent's Animator and the first child camera, and registers
 * the controller in SafeManager under CatTrade_Evnenia. CreateCatTrader spawns the trader model
 * under the parent and caches the model's Animator when the spawn callback runs. CatOut, CatBuy
 * and AddAnimationEvent use m_Cat_Model without a null check, so they need that callback to have
 * run first. Before playing a clip, the sound slots in the model's
 * AnimationFinishedEvent.SoundList2 are filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_CatTrader_3DController : Evnenia_Base_Display, IDataCenterAdhesives {
    public enum eObjName {
        None = -1,
        #region Normal
        /// <summary>
        /// 貓咪模型的父節點(物件沒在裡面)
        /// </summary>
        CatModel_Parent,
        MAX,
        #endregion
    };
    /// <summary>
    /// Sized by MAX, so each eObjName member before MAX has one slot, and None (-1) has none.
    /// </summary>
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    private const int Trader_Buying_SE_Index = 2;
    private const string Parent_In_Ani_Name = "cat_root_starting";
    private const string Parent_Show_Product_Ani_Name = "cat_root_standby";
    /// <summary>
    /// The trader clips below play on the model's own Animator (m_Cat_Animator), while the Parent_*
    /// clips above play on the parent's Animator.
    /// </summary>
    private const string Trader_In_Ani_Name = "starting"; 
    private const string Trader_Standby_Ani_Name = "standby";          
    private const string Trader_Buy_Ani_Name = "buy";
    private const string Trader_Out_Ani_Name = "finish";

    private Animator m_Cat_Parent_Animator;
    private GameObject m_Cat_Model;
    private Animator m_Cat_Animator;
    private bool isTimeOut = true;
    private bool bDelayUpdate;
    private Camera Camera3D;
    private static Dictionary<string, int> m_ObjNameMap;

    #region -- IDataCenterAdhesives -- 
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject<Transform>(ref m_objectList, iTargetObject);

        // Parent Animator
        m_Cat_Parent_Animator = m_objectList[(int)eObjName.CatModel_Parent].GetComponent<Animator>();

        // Camera
        Camera[] cameraList = iTargetObject.GetComponentsInChildren<Camera>(true);
        // When the prefab has no camera, Camera3D stays null and ShowTrader then does nothing.
        if (cameraList.Length > 0)
        {
            Camera3D = cameraList[0];
        }
        else
        {
            TeldatiaDebug.LogError("Camera 3D not found...");
        }
        isTimeOut = false;

        // The controller registers itself under CatTrade_Evnenia so other code can reach it, and
        // DoDestroy removes that entry again.
        SafeManager.Instance.Set(Evnenia_Data_Setting.CatTrade_Evnenia, this);
    }

    /// <summary>
    /// The host calls this every frame from Update; it does nothing here.
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        SafeManager.Instance.Remove(Evnenia_Data_Setting.CatTrade_Evnenia);
    }
    #endregion

    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
    }

    #region Function
    public void CatIn()
    {
        // Without the key, the normal entry clip plays. If the key holds true, the show-products
        // clip plays and the key is removed, so the next call plays the normal entry. If the key
        // holds false, nothing plays and the key stays. The (bool) cast throws if the stored value
        // is not a bool.
        if (!SafeManager.Instance.ContainsKey(Evnenia_Data_Setting.isVIPCatFirstMoveIn))
        {
            m_Cat_Parent_Animator.Play(Parent_In_Ani_Name);
            return;
        }
        else if (SafeManager.Instance.ContainsKey(Evnenia_Data_Setting.isVIPCatFirstMoveIn))
        {
            if ((bool)SafeManager.Instance.Get(Evnenia_Data_Setting.isVIPCatFirstMoveIn))
            {
                TeldatiaDebug.Log("VIP貓進場強制播show商品動畫");
                m_Cat_Parent_Animator.Play(Parent_Show_Product_Ani_Name);
                SafeManager.Instance.Remove(Evnenia_Data_Setting.isVIPCatFirstMoveIn);
            }
        }        
    }

    public void CatShowItems()
    {
        m_Cat_Parent_Animator.Play(Parent_Show_Product_Ani_Name);
    }

    public bool CatOut()
    {
        // activeInHierarchy is false when the model or any of its parents is inactive; CatOut then
        // returns false and plays nothing. Slot 1 gets endEffect after at least one purchase (for
        // example BuyedNumber 2) and endEffectNoBuy when BuyedNumber is 0.
        if (m_Cat_Model.activeInHierarchy)
        {
            if(DC.catTraderService.BuyedNumber > 0)
                m_Cat_Model.GetComponent<AnimationFinishedEvent>().SoundList2[1] = DC.catTraderService.GetTraderData().endEffect;
            else
                m_Cat_Model.GetComponent<AnimationFinishedEvent>().SoundList2[1] = DC.catTraderService.GetTraderData().endEffectNoBuy;

            m_Cat_Animator.Play(Trader_Out_Ani_Name);
            return true;
        }
        return false;
        
    }

    public void CatBuy()
    {
        // Slot 3 is set to the trader NPC's chat text picked with the BUY condition, before the
        // buy clip starts.
        m_Cat_Model.GetComponent<AnimationFinishedEvent>().SoundList2[3] = DC.npcService.RandomNpcChatWithCondirion((eNPC)DC.catTraderService.GetTraderData().npcID, (int)eCatTradeCondition.BUY).context;
        m_Cat_Animator.Play(Trader_Buy_Ani_Name);
    }

    public void CatIdle()
    {
        // This is the only clip method that checks for a missing model, so it is harmless before
        // CreateCatTrader's callback has run.
        if(m_Cat_Animator != null)
            m_Cat_Animator.Play(Trader_Standby_Ani_Name);
    }
        
    public void CreateCatTrader(string iAssetID, Action<GameObject> iFinishEvent)
    {
        // The fields are set only inside the callback, not when this method returns; a second call
        // overwrites both fields with the newer model.
        InstantiateWithParent(iAssetID, m_objectList[(int)eObjName.CatModel_Parent].transform, false,
                (newGameObject) =>
                {
                    m_Cat_Model = newGameObject;
                    m_Cat_Animator = m_Cat_Model.GetComponent<Animator>();
                    if (iFinishEvent != null)
                    {
                        iFinishEvent(m_Cat_Model);
                    }
                });
    }

    public void AddAnimationEvent(AnimationFinishedEvent.delEventHandler iEvent)
    {
        // The handler is assigned rather than added, so an earlier handler set here is replaced.
        AnimationFinishedEvent test = m_Cat_Model.GetComponent<AnimationFinishedEvent>();
        test.EventHandler = iEvent;
    }

    public void ShowTrader(bool iShow, bool iNoStandby = false)
    {
        // Showing or hiding only toggles the 3D camera; the model and its animations are not
        // touched.
        if (Camera3D != null)
        {
            Camera3D.enabled = iShow;
        }
    }

    public void ChangeAudioName(AnimationFinishedEvent.eCatSound iType, string iName)
    {
        // Unlike CatBuy and CatOut, this returns quietly when there is no model or no
        // AnimationFinishedEvent; iType's int value is used as the SoundList2 index.
        if (m_Cat_Model == null)
        {
            return;
        }

        AnimationFinishedEvent eventer = m_Cat_Model.GetComponent<AnimationFinishedEvent>();
        if (eventer == null)
        {
            return;
        }

        eventer.SoundList2[(int)iType] = iName;
    }
    #endregion

    #region Find Name Function
    /// <summary>
    /// 字串轉成Enum
    /// </summary>
    /// <param name="inStr">字串</param>
    /// <returns>Enum值</returns>
    protected override int GetEnumFromString(string inStr)
    {
        // Only "cat_root" has a slot; every other child name gets None.
        switch (inStr)
        {
            #region Normal
            case "cat_root":
                return (int)eObjName.CatModel_Parent;
            #endregion
            default:
                return (int)eObjName.None;
        }
    }
    #endregion

}
