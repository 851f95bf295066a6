/*
 * Fills in a message dialog from the static targetMsg, confirmAction and cancelAction, which
 * callers set before the dialog starts. Start finds the dialog's child objects by name and places
 * them in ObjectList. It then writes the title, content and tip text, and shows either a single
 * confirm button or a yes and no pair. Each shown button gets a handler that switches to the
 * TMessage view, plus the optional callbacks. Finally the dialog and its layers are resized to the
 * number of text lines. Destroying the object clears the dialog-shown flag on BeforeGameManager.
 */
using UnityEngine;
using System;

public class MonoDialogMsg : MonoBaseDisplay
{
    /// <summary>
    /// Shared by every dialog instance and read when ObjectSetting runs, so changing it afterwards
    /// does not update a dialog that is already open.
    /// </summary>
    public static MsgMember targetMsg = null;

    /// <summary>
    /// Each value indexes ObjectList, from title at 0 to close at 22, and MAX, which is 23, gives
    /// the array length.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        title,
        content,
        tipcontent,
        yesBtn,
        yesBtnText,
        yesBtnTextShadow,
        noBtn,
        noBtnText,
        noBtnTextShadow,
        confirmBtn,
        confirmBtnText,
        confirmBtnTextShadow,
        msgbg,     //顯示訊息的文案

        V_Global_Mono_MessageAll,//底圖的type
        L_Global_MsgBtn,
        L_Global_MsgInfo,
        L_Global_MsgTipInfo,//底圖建立的位置
        L_Global_TitleInfo,

        itemIcon,
        qualityFrame,
        iconNameText,            //物品顯示文字
        iconBase,

        close,

        MAX,
    };

    #region ObjectList & Setting
    /// <summary>
    /// OpenInGameDialog replaces this with a fresh array of eObjName.MAX entries before any lookup
    /// fills it.
    /// </summary>
    public GameObject[] ObjectList = new GameObject[23];
    protected override int GetEnumFromString(string iObjectName)
    {
        // Matches a child object's exact name to its slot. The iconBase slot is found from an
        // object named Global_IconBase, and any unknown name returns None (-1), which
        // FindGameObject skips.
        switch (iObjectName)
        {
            case "title":
                return (int)eObjName.title;
            case "content":
                return (int)eObjName.content;
            case "yesBtn":
                return (int)eObjName.yesBtn;
            case "yesBtnText":
                return (int)eObjName.yesBtnText;
            case "yesBtnTextShadow":
                return (int)eObjName.yesBtnTextShadow;
            case "noBtn":
                return (int)eObjName.noBtn;
            case "noBtnText":
                return (int)eObjName.noBtnText;
            case "noBtnTextShadow":
                return (int)eObjName.noBtnTextShadow;
            case "confirmBtn":
                return (int)eObjName.confirmBtn;
            case "confirmBtnText":
                return (int)eObjName.confirmBtnText;
            case "confirmBtnTextShadow":
                return (int)eObjName.confirmBtnTextShadow;
            case "msgbg":
                return (int)eObjName.msgbg;
            case "tipcontent":
                return (int)eObjName.tipcontent;

            case "V_Global_Mono_MessageAll":
                return (int)eObjName.V_Global_Mono_MessageAll;
            case "L_Global_MsgBtn":
                return (int)eObjName.L_Global_MsgBtn;
            case "L_Global_MsgInfo":
                return (int)eObjName.L_Global_MsgInfo;
            case "L_Global_MsgTipInfo":
                return (int)eObjName.L_Global_MsgTipInfo;
            case "L_Global_TitleInfo":
                return (int)eObjName.L_Global_TitleInfo;

            case "itemIcon":
                return (int)eObjName.itemIcon;
            case "qualityFrame":
                return (int)eObjName.qualityFrame;
            case "iconNameText":
                return (int)eObjName.iconNameText;
            case "Global_IconBase":
                return (int)eObjName.iconBase;
            case "close":
                return (int)eObjName.close;
        }

        return (int)eObjName.None;
    }

    void Start()
    {
        bool isChangeServer = false;

        if (targetMsg != null && targetMsg.content == BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_CHANGE_SERVER))
        {
            isChangeServer = true;
        }

        if (isChangeServer)
        {
            OpenInGameDialog();
        }
        else
        {
            OpenInGameDialog();
        }

    }

    void OpenInGameDialog()
    {
        // The slots are filled here before ObjectSetting and HideIcon index into them.
        ObjectList = new GameObject[(int)MonoDialogMsg.eObjName.MAX];
        FindGameObject(ref ObjectList, gameObject);

        ObjectSetting();
        HideIcon();
    }

    void Destroy()
    {
        // Runs from OnDestroy so that the manager no longer counts a dialog as showing once this
        // object is gone.
        BeforeGameManager.instance.SetDialogShowFlag(false);
    }

    void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// 自動關閉對話框
    /// </summary>
    void AutoCloseDialog()
    {
        // Uses the same TMessage tag, Global xml and V_Global__TMessage view that
        // AddChangeViewEmpty gives the buttons.
        TeldatiaGUIManager.Instance.ChangeView("TMessage", string.Empty, string.Empty, "Global", "V_Global__TMessage", false, false);
    }

    /// <summary>
    /// 獲取遊戲視窗設定
    /// </summary>
    public void GetViewSetting()
    {
        // oneRowAdd is replaced below by the message-info layer height, and row is the number of
        // lines the base layout holds before the dialog grows.
        float oneRowAdd = 20;
        int row = 6;			//最少顯示幾行文字

        // Line counts are read after ObjectSetting has written the content and tip text, which is
        // why that method calls this one last.
        int rowA = ObjectList[(int)eObjName.content].GetComponent<TeldatiaUIText>().GetLineCount();
        int rowB = ObjectList[(int)eObjName.tipcontent].GetComponent<TeldatiaUIText>().GetLineCount();

        def_All_V = null;
        def_MsgBtn_L = null;
        def_MsgInfo_L = null;
        def_MsgTipInfo_L = null;
        def_MsgTitleInfo_L = null;

        def_All_V = ObjectList[(int)eObjName.V_Global_Mono_MessageAll].GetComponent<TeldatiaViewBase>();
        def_MsgBtn_L = ObjectList[(int)eObjName.L_Global_MsgBtn].GetComponent<TeldatiaLayerBase>();
        def_MsgInfo_L = ObjectList[(int)eObjName.L_Global_MsgInfo].GetComponent<TeldatiaLayerBase>();
        def_MsgTipInfo_L = ObjectList[(int)eObjName.L_Global_MsgTipInfo].GetComponent<TeldatiaLayerBase>();
        def_MsgTitleInfo_L = ObjectList[(int)eObjName.L_Global_TitleInfo].GetComponent<TeldatiaLayerBase>();

        oneRowAdd = def_MsgInfo_L.height;

        // Example: with base view height H, info layer height h and 8 lines in all, the dialog
        // grows by 2h, so msgbg's y scale becomes (H + 2h) / H and the view height becomes (H +
        // 2h) times the screen rate's y. With fewer than 6 lines, only the screen rate is applied.
        if (rowA + rowB < row)
        {
            def_All_V.height = def_All_V.height * TeldatiaGUIManager.Instance.GetScreenRate().y;
        }
        else
        {
            ObjectList[(int)eObjName.msgbg].transform.localScale = new Vector3(1, (def_All_V.height + oneRowAdd * (rowA + rowB - row)) / (def_All_V.height), 1);
            def_All_V.height = (def_All_V.height + oneRowAdd * (rowA + rowB - row)) * TeldatiaGUIManager.Instance.GetScreenRate().y;
        }
        def_MsgBtn_L.height = def_MsgBtn_L.height * TeldatiaGUIManager.Instance.GetScreenRate().y;
        // The info and tip layers are scaled by their own line counts, so a line count of 0 gives
        // that layer a height of 0.
        def_MsgInfo_L.height = def_MsgInfo_L.height * rowA * TeldatiaGUIManager.Instance.GetScreenRate().y;
        def_MsgTipInfo_L.height = def_MsgTipInfo_L.height * rowB * TeldatiaGUIManager.Instance.GetScreenRate().y;
        def_MsgTitleInfo_L.height = def_MsgTitleInfo_L.height * TeldatiaGUIManager.Instance.GetScreenRate().y;

        // Passes the four layers in this order, buttons, title, message, then tip, before
        // LayerSorting arranges them.
        def_All_V.layers = new GameObject[4];
        def_All_V.layers[0] = ObjectList[(int)eObjName.L_Global_MsgBtn];
        def_All_V.layers[1] = ObjectList[(int)eObjName.L_Global_TitleInfo];
        def_All_V.layers[2] = ObjectList[(int)eObjName.L_Global_MsgInfo];
        def_All_V.layers[3] = ObjectList[(int)eObjName.L_Global_MsgTipInfo];
        def_All_V.LayerSorting();

        // Sends a message named after EffectStatus.ButtonOver to this object's components.
        gameObject.SendMessage(EffectStatus.ButtonOver.ToString());
    }

    public void ObjectSetting()
    {
        // The close object is always hidden, whatever the message holds.
        ObjectList[(int)eObjName.close].SetActive(false);

        // With no targetMsg, no text is written and GetViewSetting is not run.
        if (targetMsg != null)
        {
            if (targetMsg.title != string.Empty && targetMsg.title != string.Empty)
            {
                ChangeText(targetMsg.title, ref ObjectList[(int)eObjName.title]);
            }
            else
            {
                ObjectList[(int)eObjName.L_Global_TitleInfo].SetActive(false);
            }

            ChangeText(targetMsg.content, ref ObjectList[(int)eObjName.content]);
            ChangeText(targetMsg.tip_content, ref ObjectList[(int)eObjName.tipcontent]);

            // An empty button text selects the single confirm button, which shows cancelText.
            // Otherwise the yes button shows buttonText and the no button shows cancelText.
            if (targetMsg.buttonText.Length <= 0)
            {
                ObjectList[(int)eObjName.yesBtn].SetActive(false);
                ObjectList[(int)eObjName.noBtn].SetActive(false);

                ObjectList[(int)eObjName.confirmBtn].SetActive(true);
                ChangeText(targetMsg.cancelText, ref ObjectList[(int)eObjName.confirmBtnText]);
                ChangeText(targetMsg.cancelText, ref ObjectList[(int)eObjName.confirmBtnTextShadow]);

                // Each shown button first gets a ButtonChangeView, and the optional callback is
                // then added as a separate handler component.
                AddChangeViewEmpty(ObjectList[(int)eObjName.confirmBtn]);
                if (confirmAction != null)
                    ObjectList[(int)eObjName.confirmBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = confirmAction;
            }
            else
            {
                ObjectList[(int)eObjName.yesBtn].SetActive(true);
                ObjectList[(int)eObjName.noBtn].SetActive(true);

                ObjectList[(int)eObjName.confirmBtn].SetActive(false);
                ChangeText(targetMsg.cancelText, ref ObjectList[(int)eObjName.noBtnText]);
                ChangeText(targetMsg.cancelText, ref ObjectList[(int)eObjName.noBtnTextShadow]);
                ChangeText(targetMsg.buttonText, ref ObjectList[(int)eObjName.yesBtnText]);
                ChangeText(targetMsg.buttonText, ref ObjectList[(int)eObjName.yesBtnTextShadow]);

                AddChangeViewEmpty(ObjectList[(int)eObjName.yesBtn]);
                AddChangeViewEmpty(ObjectList[(int)eObjName.noBtn]);

                if (confirmAction != null)
                    ObjectList[(int)eObjName.yesBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = confirmAction;

                if (cancelAction != null)
                    ObjectList[(int)eObjName.noBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = cancelAction;
            }

            GetViewSetting();
        }
    }

    /// <summary>
    /// Adds a ButtonChangeView to the given object. A null object is skipped.
    /// </summary>
    public void AddChangeViewEmpty(GameObject targetO)
    {
        ButtonChangeView anyScript = null;

        if (targetO != null)
        {
            anyScript = targetO.AddComponent<ButtonChangeView>();

            if (anyScript != null)
            {
                anyScript.tagName = "TMessage";
                anyScript.changingXml = "Global";
                anyScript.changingView = "V_Global__TMessage";
            }
        }
    }

    /// <summary>
    /// Hides the item icon, its quality frame, its base and its name text, and nothing in this
    /// class turns them back on.
    /// </summary>
    public void HideIcon()
    {
        ObjectList[(int)eObjName.itemIcon].SetActive(false);
        ObjectList[(int)eObjName.qualityFrame].SetActive(false);
        ObjectList[(int)eObjName.iconBase].SetActive(false);
        ObjectList[(int)eObjName.iconNameText].SetActive(false);
    }
    #endregion

    /// <summary>
    /// Static like targetMsg: the caller sets these before the dialog starts, and each is attached
    /// only when it is not null.
    /// </summary>
    public static  System.Action confirmAction, cancelAction;

    /// <summary>
    /// Cached by GetViewSetting from the layer objects found by name.
    /// </summary>
    private TeldatiaViewBase def_All_V;
    private TeldatiaLayerBase def_MsgBtn_L;
    private TeldatiaLayerBase def_MsgInfo_L;
    private TeldatiaLayerBase def_MsgTipInfo_L;
    private TeldatiaLayerBase def_MsgTitleInfo_L;
}
