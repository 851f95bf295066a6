/*
 * Runs a redeem-code flow for Hami members. It reacts to dataCenter messages, asks HamiSDK for a
 * login page or membership data, sends a HamiGiftCheckPacket to the server and shows a dialog for
 * each reply code. The redeem code travels through SafeManager under Store_Hami_Number. After a
 * successful first redeem, it is copied with the UID and account into PlayerPrefs, so a later
 * Hami_CheckHamiState message for the same account can resend the request with askHamiService set
 * to 1. Start subscribes to dataCenter messages, finds the network module and registers a fixed
 * packet type that switches to the global TInfo3 view.
 */
using RestSDK;
using System.Collections;
using LitJson;
using UnityEngine;


using P31RestKit;
using P31RestKit.Norronor;

public class HamiModule : LogicModule {
    private INetworkModule networkModule;
    /// <summary>
    /// Set by Hami_GetJsonValues when the member check passes, and read by SetHamiUid on a success
    /// reply; empty until then.
    /// </summary>
    private string UID = string.Empty;

    #region MonoBehavir

    void Start()
    {
        dataCenter.OnMessageHandle += OnMessageHandler;
        networkModule = (INetworkModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule");
        networkModule.AddPacketHandler((PacketType)(short)14020, delegate(GamePacket iPacket) {
            TeldatiaGUIManager.Instance.ChangeView("TInfo3", string.Empty, string.Empty, "Global", "V_Global__TInfo3", false, false);
        }, (short)((int)(-1)));
    }

    #endregion

    #region Module

    /// <summary>
    /// The reply handler branches on askHamiService: 0 belongs to the first redeem request from
    /// Hami_GetJsonValues, and 1 to the resend from Hami_CheckHamiState. Error codes not listed
    /// show no dialog.
    /// </summary>
    private void AddPacketHandler()
    {
        networkModule.AddPacketHandler(PacketType.HamiGiftCheckPacketRes, (ReceiveEventHandler<GamePacket>)
            (iPacket =>
            {
                HamiGiftCheckPacketRes packet = iPacket as HamiGiftCheckPacketRes;
                if (packet.askHamiService == 0)
                {
                    switch (packet.errorCode)
                    {
                        // Only this case stores the Hami keys, so only a successful first redeem
                        // enables the later state check.
                        case 0:
                            dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_C_REDEEM_SUCCESSFUL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_GO_TO_MAIL), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                            SetHamiUid();
                            break;
                        case 1:
                            dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_NON_MEMBER), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                            break;
                        case 2:
                            dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_ALREADY_GET), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                            break;
                        case 3:
                            dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_CODE_ERROR), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                            break;
                        default:
                            break;
                    }
                }
                else if (packet.askHamiService == 1)
                {
                    // In the resend branch, codes 1 and 3 share one failure message and code 2
                    // shows nothing.
                    switch (packet.errorCode)
                    {
                        case 0:
                            dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_HAMI_SEND_GIFT), dataCenter.GetGameText(eGameText.MSG_C_HAMI_GO_TO_MAIL), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                            break;
                        case 1:
                        case 3:
                            dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_HAMI_SEND_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_CHECK_HAMI_STATE), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                            break;
                        case 2:
                            break;
                        default:
                            break;
                    }
                }
            })
            , 1);
    }

    /// <summary>
    /// Takes the number from SafeManager, the UID from the field and the account from dataCenter;
    /// these are the keys that CheckHami and the state check read back.
    /// </summary>
    private void SetHamiUid()
    {
        PlayerPrefs.SetString("Store_Hami_Number", (string)SafeManager.Instance.Get("Store_Hami_Number"));
        PlayerPrefs.SetString("Store_Hami_Uid", UID);
        PlayerPrefs.SetString("Store_Hami_Account", dataCenter.account);
    }

    /// <summary>
    /// Removes the three keys SetHamiUid writes, after which CheckHami returns false.
    /// </summary>
    private void DelKey()
    {
        PlayerPrefs.DeleteKey("Store_Hami_Number");
        PlayerPrefs.DeleteKey("Store_Hami_Uid");
        PlayerPrefs.DeleteKey("Store_Hami_Account");
    }

    /// <summary>
    /// True only when a number is stored and the stored account equals the current one. For
    /// example, another account on the same device gets false, because PlayerPrefs.GetString
    /// returns an empty string for a missing key or the other account name.
    /// </summary>
    private bool CheckHami()
    {
        if (PlayerPrefs.HasKey("Store_Hami_Number") && PlayerPrefs.GetString("Store_Hami_Account") == dataCenter.account)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Registers the reply handler before sending so the answer is caught; _from becomes
    /// askHamiService, which the handler branches on.
    /// </summary>
    private void SendPacket(string _account, string _uid, byte _from, string Number)
    {
        AddPacketHandler();
        HamiGiftCheckPacket packet = new HamiGiftCheckPacket
        {
            app_id = 431,
            account = _account,
            uid = _uid,
            redeem_code = Number,
            askHamiService = _from
        };
        networkModule.SendPacket(packet);
    }

    /// <summary>
    /// Only three message codes are handled; any other code is ignored.
    /// </summary>
    void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.Hami_OpenWeb:
                Debug.Log("------------------------------------ 1 ");
                // The server id comes from the server currently chosen in BeforeGameManager; the
                // login URL is returned asynchronously to CallWebView.
                string gs_id = BeforeGameManager.instance.GetNowChoiceServer().server_id.ToString();
                HamiSDK.instance.GetLoginURL(dataCenter.playerID.ToString(), gs_id, CallWebView);
                break;
            case eMsgCode.Hami_GetHamiMember:
                HamiSDK.instance.GetHamiMemberData(dataCenter.account, Hami_GetJsonValues);
                break;
            case eMsgCode.Hami_CheckHamiState:
                // Nothing is sent when no matching stored redeem exists.
                if (CheckHami())
                {
                    string uid = PlayerPrefs.GetString("Store_Hami_Uid");
                    string number = PlayerPrefs.GetString("Store_Hami_Number");
                    SendPacket(dataCenter.account, uid, 1, number);
                }
                break;
        }
    }

    void CallWebView(string _url)
    {
        Debug.Log("------------------------------------ 2 ");
        // The URL is stored in SafeManager before the store TInfo3 view is opened.
        SafeManager.Instance.Set("Store_Web_URL", _url);
        TeldatiaGUIManager.Instance.ChangeView("TInfo3", string.Empty, string.Empty, "Store", "V_Store_TInfo3", false, false);
    }

    /// <summary>
    /// Decodes the membership reply into a Hashtable and maps returnCode to an action. Only "1"
    /// with a true MemberStatus sends the redeem request. "89" means already received, "90"/"94" a
    /// code error, and "91"/"93" or any unlisted code a member-data failure.
    /// </summary>
    void Hami_GetJsonValues(string json)
    {
        Hashtable values = MiniJSON.jsonDecode(json) as Hashtable;

        object returnCode = values["returnCode"];
        object MemberStatus = values["MemberStatus"];
        object account = values["account"];
        object uid = values["uid"];

        string redeem_code = SafeManager.Instance.Get("Store_Hami_Number").ToString();

        switch (returnCode.ToString())
        {
            case "1":
                // A decoded JSON boolean prints as "True" through ToString, so this matches a true
                // member status.
                if (MemberStatus.ToString() == "True")
                {
                    SendPacket(account.ToString(), uid.ToString(), 0, redeem_code);
                    // Recorded here so SetHamiUid can store it when the success reply for this
                    // request arrives.
                    UID = uid.ToString();
                }
                else
                {
                    dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_NON_MEMBER), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                }
                break;
            case "89":
                dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_ALREADY_GET), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                break;
            case "90":
            case "94":
                dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_CODE_ERROR), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                break;
            case "91":
            case "93":
                dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_GET_MEMBER_DATA_FAIL), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                break;
            default:
                dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL), dataCenter.GetGameText(eGameText.MSG_C_HAMI_GET_MEMBER_DATA_FAIL), dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                break;
        }
    }
    #endregion
}
