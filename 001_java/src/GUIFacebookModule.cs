/*
 * Links the game account to a Facebook account and handles Facebook sharing and friend invites for
 * the GUI. Binding is message-driven: FB_CheckBindingAccount fetches the Facebook ID into fbMsg,
 * the Confirm button's GUI_BindingFBAccount sends FB_BindingAccount, and BindingFBAccount sends
 * that ID to the server and reacts to the reply's error code. The uninvited-friend list depends on
 * two requests that can finish in either order. One is the server's invited count, followed by the
 * full invited list when the count differs from the local log; the other is the Facebook friend
 * list. Each completion sets a flag and calls CheckRequestUnInviteFriendsFinish, which acts only
 * when both flags are set. Invited IDs are kept in a per-account log file, which is used to filter
 * the friend list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class GUI_BindingFBAccount : GUICommandBase
{
    public GUI_BindingFBAccount(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        // Sends FB_BindingAccount to GUIFacebookModule, whose MessageHandle then calls
        // BindingFBAccount with the ID saved in fbMsg.
        TeldatiaModuleManager.Instance.SendMessage(typeof(GUIFacebookModule).ToString(), (int)MsgCode.FB_BindingAccount);
    }
}
public class GUI_CancelBindingFBAccount : GUICommandBase
{
    public GUI_CancelBindingFBAccount(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        // Cancelling the bind confirmation logs out of Facebook instead of binding.
        TeldatiaFacebook_PORPG.instance.Logout();
    }
}
public class GUIFacebookModule : GUIBaseModule
{
    /// <summary>
    /// Holds the Facebook ID text from the last successful GetFbid callback. BindingFBAccount and
    /// FB_BindingAccount_AndChange send or store it, so CheckBindingFBAccount has to succeed before
    /// them.
    /// </summary>
    private string fbMsg = string.Empty;
    /// <summary>
    /// Appended to dataCenter.account, so each account gets its own invited-ID log file.
    /// </summary>
    private const string FB_INVITED_FILE_NAME = "FBInvited.log";
    /// <summary>
    /// Set once the server's invited count matches the local log, or once the full invited list has
    /// been written. Together with mIsRequestedFBFriend, it gates
    /// CheckRequestUnInviteFriendsFinish.
    /// </summary>
    private bool mIsRequestedFBInvitedCount;
    private bool mIsRequestedFBFriend;
    private TeldatiaLogger mInvitedFBIDLog;
    /// <summary>
    /// The Facebook friend list minus the already-invited IDs; it stays null until a friend-list
    /// request succeeds.
    /// </summary>
    private List<TeldatiaFacebook_PORPG.FBFrindeInfo> mUnInviteFBFriendList;
    /// <summary>
    /// Array copy of mUnInviteFBFriendList, cached for UnInviteFBFriends.
    /// </summary>
    private TeldatiaFacebook_PORPG.FBFrindeInfo[] mUnInviteFBFriendArray;
    private Dictionary<string, Material> mUnInviteFBFriendPicMat;

    /// <summary>
    /// Created on first access, so reading InvitedFBFriendCount or handling a count response opens
    /// the log file.
    /// </summary>
    private TeldatiaLogger InvitedFBIDLog
    {
        get
        {
            return mInvitedFBIDLog ??
                   (mInvitedFBIDLog = new TeldatiaLogger(dataCenter.account + FB_INVITED_FILE_NAME));
        }
    }

    public int InvitedFBFriendCount
    {
        // Counts the entries in the invited log, one per invited ID.
        get { return InvitedFBIDLog.GetLogs().Length; }
    }
    public TeldatiaFacebook_PORPG.FBFrindeInfo[] UnInviteFBFriends
    {
        get
        {
            // Rebuilt when the array does not exist yet or when the list's count differs from its
            // length. For example, 10 cached entries and a list of 8 after removals gives a new
            // 8-entry array. A null list yields an empty array.
            if (mUnInviteFBFriendArray == null)
            {
                mUnInviteFBFriendArray = mUnInviteFBFriendList == null
                    ? new TeldatiaFacebook_PORPG.FBFrindeInfo[0]
                    : mUnInviteFBFriendList.ToArray();
            }
            else if (mUnInviteFBFriendList != null && mUnInviteFBFriendArray.Length != mUnInviteFBFriendList.Count)
            {
                mUnInviteFBFriendArray = mUnInviteFBFriendList.ToArray();
            }
            return mUnInviteFBFriendArray;
        }
    }

    private void Start()
    {
        SetFBDefaultPic();
    }
    private void OnDestroy()
    {
        // Closes only a log that was actually created; going through InvitedFBIDLog here would
        // open a log just to close it.
        if (mInvitedFBIDLog != null)
        {
            mInvitedFBIDLog.Close();
        }
    }
    public bool IsLogin
    {
        get { return TeldatiaFacebook_PORPG.instance.is_Login; }
    }
    /// <summary>
    /// Closes the loading overlay before showing the publish-failed dialog. This is the shared
    /// failure path for posting, inviting and a failed friend-list request.
    /// </summary>
    private void SendFaill()
    {
        dataCenter.GetDialogController().CloseLoading();
        dataCenter.GetDialogController().ShowDialog(string.Empty, dataCenter.GetGameText(eGameText.MSG_C_PUBLISH_FAILED), dataCenter.GetGameText(eGameText.CONFIRM),
            string.Empty,
            string.Empty, string.Empty,string.Empty);
    }
    /// <summary>
    /// Shows a tip loading screen, then posts a feed whose message is iSocialPlatformData.msg
    /// formatted with the player's invite code; for example, "Code: {0}" with code AB12 becomes
    /// "Code: AB12". Success runs GUIFriend_ShareSuccess and failure calls SendFaill.
    /// </summary>
    public void PostInviteCode(SocialPlatformData iSocialPlatformData)
    {
        NpcChatData npc = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string text = npc == null ? string.Empty : npc.context;
        dataCenter.GetDialogController().ShowLoading(text);
        Action<bool> callback = delegate(bool _iIsSuccess)
                                {
                                    if (_iIsSuccess)
                                    {
                                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof (GUIFriend_ShareSuccess).ToString());
                                    }
                                    else
                                    {
                                        SendFaill();
                                    }
                                };
        TeldatiaDebug.Log(string.Format(iSocialPlatformData.msg, dataCenter.selfInviteCode));
        PostMsg(iSocialPlatformData.link, iSocialPlatformData.name, iSocialPlatformData.description,
                string.Format(iSocialPlatformData.msg, dataCenter.selfInviteCode), iSocialPlatformData.picture,
                callback);
    }

    public void PostMsg(string iFeedLink, string iFeedLinkName, string iFeedLinkCaption, string iFeedLinkDescription,
        string iFeedPicture, Action<bool> iCallBack)
    {
        // The wrapper allows iCallBack to be null; in that case the result is simply dropped.
        Action<bool> callback = delegate(bool _iIsSuccess)
                                {
                                    if (iCallBack != null)
                                    {
                                        iCallBack(_iIsSuccess);
                                    }
                                };
        TeldatiaFacebook_PORPG.instance.Feed(iFeedLink, iFeedLinkName, iFeedLinkCaption, iFeedLinkDescription, iFeedPicture,
                                         callback);
    }

    /// <summary>
    /// After a successful screenshot post, SoulCardSharedRewardCommand runs; a failure shows the
    /// publish-failed dialog.
    /// </summary>
    public void PostSoulCard(string iImageDescription, Action iTakeScreenShotCallBack = null)
    {
        Action<bool> callback = delegate(bool _iIsSuccess)
                                {
                                    if (_iIsSuccess)
                                    {
                                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof (SoulCardSharedRewardCommand).ToString());
                                    }
                                    else
                                    {
                                        SendFaill();
                                    }
                                };
        TeldatiaDebug.Log(iImageDescription);
        PostImage(iImageDescription, iTakeScreenShotCallBack, callback);
    }
    public void PostImage(string iImageDescription, Action iTakeScreenShotCallBack, Action<bool> iCallBack)
    {
        Action<bool> callback = delegate(bool _iIsSuccess)
                                {
                                    if (iCallBack != null)
                                    {
                                        iCallBack(_iIsSuccess);
                                    }
                                };
        // iTakeScreenShotCallBack is passed to the Facebook layer unchanged; only the result
        // callback is wrapped.
        TeldatiaFacebook_PORPG.instance.TakeScreenShotAndPost(iImageDescription, iTakeScreenShotCallBack, callback);
    }
    private void CheckRequestUnInviteFriendsFinish()
    {
        // Runs after each of the two requests completes, but does nothing until both flags are
        // set, so whichever request finishes last does the work.
        if (mIsRequestedFBInvitedCount && mIsRequestedFBFriend)
        {
            // A null list means the friend-list request failed, which ends in the failure dialog.
            if (mUnInviteFBFriendList != null)
            {
                // Drops every friend whose ID is already in the invited log before the list view
                // is asked to refresh.
                RemoveFriendFromList(InvitedFBIDLog.GetLogs());
                var _Ary = (from _iFriend in mUnInviteFBFriendList
                            where true
                            select _iFriend.id).ToArray();
                TeldatiaModuleManager.Instance.SendMessage(typeof(GUIFacebookModule).ToString(), (int)MsgCode.FB_ShowUnInviteFriendListView);
            }
            else
            {
                SendFaill();
            }
        }
    }

    /// <summary>
    /// 請求好友信息 否成功
    /// </summary>
    public bool RequestUnInviteFriends()
    {
        // Returns true only when both the invited data and a friend list are already loaded.
        // Otherwise it starts the missing requests and returns false, and the result arrives later
        // as FB_ShowUnInviteFriendListView.
        if (mIsRequestedFBInvitedCount && mUnInviteFBFriendList != null)
        {
            return true;
        }
        if (!mIsRequestedFBInvitedCount)
        {
            // The reply to this count request comes back as InviteFBFriendsCountRes in
            // MessageHandle.
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(InviteFBFriendsCountCommand).ToString());
        }
        Action<bool, TeldatiaFacebook_PORPG.FBFrindeInfo[]> callback =
            delegate(bool _iIsSuccess, TeldatiaFacebook_PORPG.FBFrindeInfo[] _iFriendArray)
            {
                // The flag is set even on failure, so CheckRequestUnInviteFriendsFinish can report
                // the failure once the invited data is in.
                mIsRequestedFBFriend = true;
                if (_iIsSuccess)
                {
                    // A fresh list replaces any earlier one, so a repeated request starts again
                    // from the full friend list.
                    mUnInviteFBFriendList = new List<TeldatiaFacebook_PORPG.FBFrindeInfo>();
                    mUnInviteFBFriendList.AddRange(_iFriendArray);
                }
                CheckRequestUnInviteFriendsFinish();
            };
        RequestFriendList(callback);
        return false;
    }
    public void RequestFriendList(Action<bool, TeldatiaFacebook_PORPG.FBFrindeInfo[]> iCallBack)
    {
        Action<bool, TeldatiaFacebook_PORPG.FBFrindeInfo[]> callback = delegate(bool _iIsSuccess, TeldatiaFacebook_PORPG.FBFrindeInfo[] _iFriendArray)
        {
            if (iCallBack != null)
            {
                iCallBack(_iIsSuccess, _iFriendArray);
            }
        };
        TeldatiaFacebook_PORPG.instance.GetFriendList(callback);
    }
    public void InviteFriendToGetReward(string iMessage, params string[] iFriendIDs)
    {
        // IDs are joined with commas; for example, {"11","22"} becomes "11,22".
        string _IdString = StringArrayToString(iFriendIDs);
        Action<bool, string> callback = delegate(bool _iIsSuccess, string _iIDsString)
                                        {
                                            if (_iIsSuccess)
                                            {
                                                // The IDs string returned by the Facebook layer is
                                                // parsed back to longs and reported to the server as
                                                // invites of type ByFriend. The server's reply
                                                // arrives as InviteFBFriendsRes.
                                                long[] _IDs = StringToLongArray(_iIDsString);
                                                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof (InviteFBFriendsCommand).ToString(),
                                                                                _IDs, (int) eInviteType.ByFriend);
                                            }
                                            else
                                            {
                                                SendFaill();
                                            }
                                        };
        TeldatiaDebug.Log(iMessage);
        InviteFriend(iMessage, _IdString, callback);
    }
    public void InviteFriend(string iMessage, string iFriendIDs, Action<bool, string> iCallBack)
    {
        Action<bool, string> callback = delegate(bool _iIsSuccess, string _iIDsString)
                                        {
                                            if (iCallBack != null)
                                            {
                                                iCallBack(_iIsSuccess, _iIDsString);
                                            }
                                        };
        TeldatiaFacebook_PORPG.instance.AppRequestTo(iMessage, iFriendIDs, callback);
    }
    /// <summary>
    /// Generic so that it accepts both the string IDs from the log and the long IDs from a server
    /// reply; each ID is compared as text against friend.id. mUnInviteFBFriendList must not be
    /// null. For each ID, only the first matching friend is removed.
    /// </summary>
    private void RemoveFriendFromList<T>(T[] iIDs)
    {
        foreach (var _ID in iIDs)
        {
            var _find = mUnInviteFBFriendList.Find(_iFriend => _iFriend.id.Equals(_ID.ToString()));
            if (_find != null)
            {
                mUnInviteFBFriendList.Remove(_find);
            }
        }
    }
    private void WriteInvitedFBFriendLog(long[] iFBIDs, bool iIsClear)
    {
        // With iIsClear set, the log file is recreated before writing, so the server's full list
        // replaces the local one.
        if (iIsClear)
        {
            InvitedFBIDLog.CreateNew(dataCenter.account + FB_INVITED_FILE_NAME);
        }
        // IDs are checked against this snapshot, taken before the loop, and only IDs missing from
        // it are appended.
        string[] _LogAry = InvitedFBIDLog.GetLogs();
        foreach (var iFBID in iFBIDs)
        {
            string _IdString = iFBID.ToString();
            bool _IsNotHaveLog = true;
            foreach (var _Log in _LogAry)
            {
                if (_IdString.Equals(_Log))
                {
                    _IsNotHaveLog = false;
                    break;
                }
            }
            if (_IsNotHaveLog)
            {
                InvitedFBIDLog.Write(_IdString);
            }
        }
    }
    private void SetFBDefaultPic()
    {
        // Screen density is the divisor for the plane size below; it is read before the early
        // return.
        var _Desity = EtceteraAndroid.getScreenDensity();
        // The default picture is set up once per Facebook instance, and later calls return here.
        if (TeldatiaFacebook_PORPG.instance.isSet_DefaultPic)
        {
            return;
        }
        TeldatiaAssetModule _AssetModule = TeldatiaGUIManager.Instance.GetAssetModule();
        Action _finish = delegate
                         {
                             var _ss = Instantiate(_AssetModule[Evnenia_Data_Setting.soulcard_icon_default]) as GameObject;
                             TeldatiaPlane _Plane = _ss.GetComponent<TeldatiaPlane>();
                             // The plane size is scaled by the GUI screen rate and divided by
                             // density; for example, width 100, rate.x 1.5 and density 2 give 75.
                             // The results are truncated to int when passed on.
                             float _newWidth = _Plane.width * TeldatiaGUIManager.Instance.GetScreenRate().x / _Desity;
                             float _newHeight = _Plane.height * TeldatiaGUIManager.Instance.GetScreenRate().y / _Desity;
                             Texture2D _texture = (Texture2D) _ss.renderer.material.mainTexture;
                             string _shaderR = "Mobile/Transparent/Vertex Color";
                             Color _color = _ss.renderer.material.color;
                             // Height is passed before width, which is the parameter order of this
                             // Facebook call.
                             TeldatiaFacebook_PORPG.instance.SetFbDefaultPic_Shader_And_PicSizeFromNetWork(_texture,
                             Shader.Find(_shaderR), (int)_newHeight, (int)_newWidth, _color, 400);
                             // The instance exists only so its texture, colour and plane size can
                             // be read, so it is destroyed once those values are handed over.
                             Destroy(_ss);
                         };
        Debug.Log("Evnenia_Data_Setting.soulcard_icon_default : soulcard_icon_default");
        // _finish runs after this load completes, because it indexes the loaded asset from
        // _AssetModule.
        _AssetModule.LoadMany(_finish, "soulcard_icon_default");
    }
    public Material GetFriendPicMaterial(string iFBID)
    {
        // Returns null until RequestFriendPicMaterial has filled the dictionary, and also when the
        // ID has no material.
        if (mUnInviteFBFriendPicMat == null)
        {
            return null;
        }
        if (mUnInviteFBFriendPicMat.ContainsKey(iFBID))
        {
            return mUnInviteFBFriendPicMat[iFBID];
        }
        return null;
    }
    public void RequestFriendPicMaterial(params string[] iFBIDs)
    {
        string _IdString = StringArrayToString(iFBIDs);
        RequestFriendPicMaterial(_IdString);
    }
    private void RequestFriendPicMaterial(string iFBIDs)
    {
        SetFBDefaultPic();
        // The whole dictionary is replaced by the one for this request, so materials for IDs from
        // earlier requests are no longer returned.
        mUnInviteFBFriendPicMat = TeldatiaFacebook_PORPG.instance.GetFbPicMaterialDic(iFBIDs);
    }
    /// <summary>
    /// Joins with commas and no trailing comma: {"1","2","3"} gives "1,2,3", and null or empty
    /// input gives an empty string.
    /// </summary>
    private string StringArrayToString(params string[] iStrAry)
    {
        if (iStrAry == null || iStrAry.Length == 0)
        {
            return string.Empty;
        }
        var _String = string.Empty;
        for (int i = 0; i < iStrAry.Length-1; i++)
        {
            _String += iStrAry[i] + ",";
        }
        _String += iStrAry[iStrAry.Length-1];
        return _String;
    }
    private long[] StringToLongArray(string iString)
    {
        List<long> _LList = new List<long>();
        // Each comma-separated part goes through long.Parse, so an empty or non-numeric part
        // throws; "5,7" gives {5, 7}.
        string[] _String = iString.Split(',');
        foreach (var t in _String)
        {
            _LList.Add(long.Parse(t));
        }
        return _LList.ToArray();
    }
    /// <summary>
    /// 檢查是否已有綁定帳號
    /// </summary>
    private void CheckBindingFBAccount()
    {
        Debug.Log("GO FB");
        NpcChatData npc = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string text = npc == null ? string.Empty : npc.context;
        dataCenter.GetDialogController().ShowLoading(text);

        // On success the ID text is saved to fbMsg and the player confirms the shown name: Confirm
        // runs GUI_BindingFBAccount and Cancel runs GUI_CancelBindingFBAccount. On both success
        // and failure, the loading overlay is closed first.
        TeldatiaFacebook_PORPG.instance.GetFbid((fbStatus, Msg, Name) =>
            {
                if (fbStatus)
                {
                    fbMsg = Msg;

                    dataCenter.GetDialogController().CloseLoading();
                    dataCenter.GetDialogController().ShowDialog(
                        dataCenter.GetGameText(eGameText.FACEBOOK_LOGIN),
                        dataCenter.GetGameText(eGameText.MSG_C_FACEBOOK_NAME_CHECK, Name),
                        dataCenter.GetGameText(eGameText.CONFIRM), typeof(GUI_BindingFBAccount).ToString(),
                        dataCenter.GetGameText(eGameText.CANCEL), typeof(GUI_CancelBindingFBAccount).ToString(),
                        string.Empty);
                }
                else
                {
                    dataCenter.GetDialogController().CloseLoading();
                    dataCenter.GetDialogController().ShowDialog(
                         dataCenter.GetGameText(eGameText.MSG_C_LOGIN_FAIL),
                         dataCenter.GetGameText(eGameText.MSG_C_LOGIN_FAIL),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                         string.Empty,
                         string.Empty, string.Empty, string.Empty);
                }


            });

    }

    private void BindingFBAccount()
    {
        Debug.Log("FB OK");
        NetworkModule network = TeldatiaModuleManager.Instance.FindModule<NetworkModule>() as NetworkModule;
        // Without the network module no packet can be sent, so the login-failed dialog is shown
        // instead.
        if (network != null)
        {
            NpcChatData npc = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
            string text = npc == null ? string.Empty : npc.context;
            dataCenter.GetDialogController().ShowLoading(text);

            // The packet pairs the current account ID with the Facebook ID that
            // CheckBindingFBAccount stored.
            int ZH_ACCOUNT_ID = BeforeGameManager.instance.GetAccount_ID();
            BundleAccountPacket packet = new BundleAccountPacket();
            packet.account_id = ZH_ACCOUNT_ID;
            packet.bundle_account = fbMsg;
            Debug.Log("SendBindingPacket~~~~~~~~ : " + packet.account_id + " : " + packet.bundle_account );

            // The reply handler is registered before the packet is sent, so it is in place when
            // the response arrives.
            network.AddPacketHandler(PacketType.BundleAccountResPacket, (iPacket =>
            {
                dataCenter.GetDialogController().CloseLoading();
                BundleAccountResPacket _Packet = (BundleAccountResPacket)iPacket;
                Debug.Log("_Packet.error_code : " + _Packet.error_code);
                // Code 0 means the account was bound, and the Facebook ID and binding type are
                // saved for login. Code 1 offers an account change through GUI_ChangeAccount.
                // Codes 2 and 3 are failures that restart the game on Confirm. Any other code only
                // closes the loading overlay.
                if (_Packet.error_code == 0)
                {
                    dataCenter.GetDialogController().ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_BUNDLE_SUCCESS),
                        dataCenter.GetGameText(eGameText.MSG_C_BUNDLE_SUCCESS),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        string.Empty, string.Empty, string.Empty, string.Empty);
                    BeforeGameManager.instance.SetLoginPlayerStr("ZH_ACCOUNT", fbMsg);
                    BeforeGameManager.instance.SetLoginPlayerStr("ZH_ACCOUNT_TYPE", BindingType.FB.ToString());
                }
                else if (_Packet.error_code == 1)
                {
                    dataCenter.GetDialogController().ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_BUNDLE_SUCCESS),
                        dataCenter.GetGameText(eGameText.MSG_C_BUNDLE_CHANGE_ACCOUNT),
                        dataCenter.GetGameText(eGameText.CANCEL),
                        string.Empty, dataCenter.GetGameText(eGameText.CONFIRM), typeof(GUI_ChangeAccount).ToString(),
                        string.Empty);
                }
                else if (_Packet.error_code == 2)
                {
                    dataCenter.GetDialogController().ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_BUNDLE_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_BUNDLE_FAIL),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(GUI_RestartGame).ToString(), string.Empty, string.Empty, string.Empty);
                }
                else if (_Packet.error_code == 3)
                {
                    dataCenter.GetDialogController().ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_BUNDLE_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(GUI_RestartGame).ToString(), string.Empty, string.Empty, string.Empty);
                }
            }), 1);
            network.SendPacket(packet);
        }
        else
        {
            dataCenter.GetDialogController().CloseLoading();
            dataCenter.GetDialogController().ShowDialog(
                 dataCenter.GetGameText(eGameText.MSG_C_LOGIN_FAIL),
                 dataCenter.GetGameText(eGameText.MSG_C_LOGIN_FAIL),
                dataCenter.GetGameText(eGameText.CONFIRM),
                 string.Empty,
                 string.Empty, string.Empty, string.Empty);
        }
    }

    public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.InviteFBFriendsCountRes :
                // The server's invited count is compared with the local log. For example, a server
                // count of 5 against 3 logged IDs triggers a fetch of the full invited list, while
                // equal counts mark the invited data as ready.
                short _IC = (short)iObject[0];
                int _CacheC = InvitedFBIDLog.GetLogs().Length;
                if (_IC != _CacheC)
                {
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof (InviteFBFriendsDataCommand).ToString());
                }
                else
                {
                    mIsRequestedFBInvitedCount = true;
                    this.CheckRequestUnInviteFriendsFinish();
                }
                break;
            case eMsgCode.InviteFBFriendsDataRes:
                // The server's full list rewrites the local log before the flag is set, so the
                // filter in CheckRequestUnInviteFriendsFinish uses current data.
                WriteInvitedFBFriendLog((long[])iObject[0], true);
                mIsRequestedFBInvitedCount = true;
                this.CheckRequestUnInviteFriendsFinish();
                break;
            case eMsgCode.InviteFBFriendsRes :
                long[] _Ary = (long[])iObject[0];
                // Newly invited IDs are appended without clearing the log and removed from the
                // uninvited list, and then the list view is refreshed.
                WriteInvitedFBFriendLog(_Ary, false);
                RemoveFriendFromList(_Ary);
                TeldatiaModuleManager.Instance.SendMessage(typeof(GUIFacebookModule).ToString(), (int)MsgCode.FB_ShowUnInviteFriendListView);
                break;
                
            case eMsgCode.FB_BindingAccount_AndChange:
                // Reached after the player chose to switch accounts: the Facebook ID becomes the
                // login account, and the game asks for a restart.
                BeforeGameManager.instance.SetLoginPlayerStr("ZH_ACCOUNT", fbMsg);
                BeforeGameManager.instance.SetLoginPlayerStr("ZH_ACCOUNT_TYPE", BindingType.FB.ToString());
                dataCenter.GetDialogController().ShowDialog(
                    dataCenter.GetGameText(eGameText.MSG_T_BUNDLE_SUCCESS),
                    dataCenter.GetGameText(eGameText.MSG_C_BUNDLE_CHANGE_ACCOUNT_SUSCESS),
                    dataCenter.GetGameText(eGameText.CONFIRM),
                    typeof(GUI_RestartGame).ToString(), string.Empty, string.Empty, string.Empty);
                break;
            case eMsgCode.FB_CheckBindingAccount:
                CheckBindingFBAccount();
                break;
            case eMsgCode.FB_BindingAccount:
                BindingFBAccount();
                break;
        }
    }
}
