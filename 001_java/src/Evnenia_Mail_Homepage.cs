using UnityEngine;

/// <summary>
/// The mail page's frame (Evnenia_MailFunctionType.Evnenia_Mail_Homepage): when a tab's mail list has come, the lists
/// are shown from their first page ("Mail_Page" is 1-based, "Mail_IsSlide" redraws them) and the loading and touch
/// lock that the list request set are lifted.
/// </summary>
public class Evnenia_Mail_Homepage : Evnenia_Base_Display, IDataCenterAdhesives
{
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        DC.OnMessageHandle += OnMessageHandler;
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandler;
    }

    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == DataModule.UPDATE_MAIL_LIST_END)
        {
            SafeManager.Instance.Set(eCommonString.Mail_Page.ToString(), 1);
            SafeManager.Instance.Set(eCommonString.Mail_IsSlide.ToString(), true);
            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
        }
    }
}
