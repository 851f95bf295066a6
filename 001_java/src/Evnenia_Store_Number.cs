/*
 * Runs the store's code-entry panel and the official bonus link. The yes button reads the typed
 * text. If the text starts with "hami" in any case, it stores the text under "Store_Hami_Number"
 * and broadcasts EnterHamiLoginNumber; otherwise it shows a loading dialog and runs
 * EnterStoreSerialNumberCommand with the text. The bonus button opens a link built from the
 * player's FB ID, the chosen server and the player ID, and DisplayStatic fills the labels once at
 * start.
 */
using System;
using ZalleBex.CollectionDesign4._60;
using UnityEngine;

/// <summary>
/// Evnenia store number.
/// </summary>
public class Evnenia_Store_Number : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slots in mObjectList. The scene name "fbGetGif" maps to fbGetGifLayer.
    /// </summary>
    private enum eObjName
    {
        None = -1, enterText, yesBtn,
        goBounsBtn, goText, fbGetGifLayer, MAX
    }

    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // FindGameObject must fill mObjectList before DisplayStatic and SetBtnLogic read from it.
        SetUpData(iDataCenter);
        FindGameObject(ref mObjectList, iTargetObject);
        DisplayStatic();
        SetBtnLogic();
    }

    private void SetBtnLogic()
    {
        OnButtonUpDelegateBtnLogic lgc = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.yesBtn]);
        lgc.OnButtonUpHandle = () =>
        {
            string pNumber = GetKeyWord();
            // Null or empty input does nothing.
            if (string.IsNullOrEmpty(pNumber))
            {
                return;
            }
            string pLowerNumber = pNumber.ToLower();
            if (pLowerNumber.StartsWith("hami"))
            {
                // Stores the original text, not the lowercased copy used for the prefix test.
                SafeManager.Instance.Set("Store_Hami_Number", pNumber);
                TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eMsgCode.EnterHamiLoginNumber);
            }
            else
            {
                // The loading dialog shows a random tip, or an empty string when no tip is found.
                NpcChatData _tipNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                string _tipContext = _tipNpcChatData == null ? string.Empty : _tipNpcChatData.context;
                DC.GetDialogController().ShowLoading(_tipContext);
                ExceCommand(typeof(EnterStoreSerialNumberCommand).ToString(), pNumber);
            }
        };
        lgc = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.goBounsBtn]);
        lgc.OnButtonUpHandle = () =>
        {
            string pFB = BeforeGameManager.instance.GetFB_ID();
            int pServer = BeforeGameManager.instance.GetNowChoiceServer().server_id;
            // The GET_OFFICIAL_BONUS_GIFT_URL game text is used as a template and filled with the
            // FB ID, server ID and player ID.
            string pLink = DC.GetGameText(eGameText.GET_OFFICIAL_BONUS_GIFT_URL, pFB, pServer, DC.playerID);
            Application.OpenURL(pLink);
        };
    }

    private void DisplayStatic()
    {
        GameObject pYesText = TransformExtension.FindTransform(mObjectList[(int)eObjName.yesBtn].transform, "btnText").gameObject;
        ChangeText(DC.GetGameText(eGameText.SEND), ref pYesText);
        // The FB gift layer is only switched on here and never off, so for other binding types it
        // keeps its state from the scene.
        if (BeforeGameManager.instance.GetBindingType() == BindingType.FB)
        {
            mObjectList[(int)eObjName.fbGetGifLayer].SetActive(true);
        }
        GameObject pGoText = TransformExtension.FindTransform(mObjectList[(int)eObjName.goBounsBtn].transform, "goBtnText").gameObject;
        ChangeText(DC.GetGameText(eGameText.GET_OFFICAIL_BONUS_BTN_TEXT), ref pGoText);
        ChangeText(DC.GetGameText(eGameText.GET_OFFICIAL_BONUS_GIFT_TEXT), ref mObjectList[(int)eObjName.goText], false);
    }

    private string GetKeyWord()
    {
        // Reads attentionData from the first text member of the input field. A missing
        // TeldatiaUIText or an empty textMember array throws.
        return mObjectList[(int)eObjName.enterText].GetComponent<TeldatiaUIText>().textMember[0].attentionData;
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "enterText":
                return (int)eObjName.enterText;
            case "yesBtn":
                return (int)eObjName.yesBtn;
            case "goBounsBtn":
                return (int)eObjName.goBounsBtn;
            case "goText":
                return (int)eObjName.goText;
            case "fbGetGif":
                return (int)eObjName.fbGetGifLayer;
        }
        return (int)eObjName.None;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
    }
}
