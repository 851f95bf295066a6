/*
 * Handles buttons on another player's profile. CustomLogic switches on Target. The two mail cases
 * show a loading tip and send MailFriendResultCommand for the open mail, with select byte 0 for
 * Mail_FriendDelete and 1 for Mail_FriendAccept. Friend finds the player in the stored friend list
 * and runs the command for the current list type. WuYing_Battle looks up the player's ranking and
 * hands it to a ColosseumChallengeBtnLogic added at runtime. PlayerID must be set before the last
 * two cases run.
 */
#pragma warning disable 219

using UnityEngine;

public class PlayerReviewBtnLogic : ButtonCustomLogic
{
    public enum eTarget
    {
        None,
        Mail_FriendDelete,
        Mail_FriendAccept,
        Friend,
        WuYing_Battle,
    }

    /// <summary>
    /// Fetched once when the component is created; the WuYing_Battle case fetches the data center
    /// again on its own.
    /// </summary>
    private IDataForGUI dc = DataModule.GetDataCenterForGUI();

    public eTarget Target
    {
        get; set;
    }

    /// <summary>
    /// Defaults to -1, so Friend matches only an entry whose playerID is -1.
    /// </summary>
    private int m_playerID = -1;
    public int PlayerID
    {
        get { return m_playerID; }
        set { m_playerID = value; }
    }

    public override void CustomLogic(params object[] iArgs)
    {
        switch (Target)
        {
            case eTarget.Mail_FriendDelete:

                var tempNpcStruct1 = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)0);
                string tipsText1 = (tempNpcStruct1 == null) ? string.Empty : tempNpcStruct1.context;
                dc.GetDialogController().ShowLoading(tipsText1);

                // Reads the id of the open mail from Mail_OpenMailID, which must already be stored
                // as an int.
                int mailID = (int)SafeManager.Instance.Get("Mail_OpenMailID");
                byte select = (byte)0;
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailFriendResultCommand).ToString(), new object[] { select, mailID });
                break;

            case eTarget.Mail_FriendAccept:

                var tempNpcStruct2 = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)0);
                string tipsText2 = (tempNpcStruct2 == null) ? string.Empty : tempNpcStruct2.context;
                dc.GetDialogController().ShowLoading(tipsText2);

                int mailID2 = (int)SafeManager.Instance.Get("Mail_OpenMailID");
                byte select2 = (byte)1;
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailFriendResultCommand).ToString(), new object[] { select2, mailID2 });
                break;

            case eTarget.Friend:
                int tempID = PlayerID;

                // Takes the first friend entry whose playerID equals PlayerID. A missing list or
                // no match leaves temp null, and the case then does nothing.
                FriendStruct temp = null;
                FriendStruct[] allFriendList = SafeManager.Instance.Get("BE_Friend_List") as FriendStruct[];
                if (allFriendList != null)
                {
                    foreach (FriendStruct dta in allFriendList)
                    {
                        if (dta.playerID == tempID)
                        {
                            temp = dta;
                            break;
                        }
                    }
                }

                if (temp != null)
                {
                    // Stores the matched friend before the command runs.
                    SafeManager.Instance.Set("BE_TargetFriend", temp);

                    // List types 0 and 1 run the delete dialog command, and types 2 and 3 run the
                    // invite command; any other type runs nothing. The value is read again for
                    // each comparison.
                    if ((int)SafeManager.Instance.Get("BE_Friend_ListType") == 0)
                    {
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_DeleteCallDiaLog).ToString(), new object[] { });
                    }
                    else if ((int)SafeManager.Instance.Get("BE_Friend_ListType") == 1)
                    {
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_DeleteCallDiaLog).ToString(), new object[] { });
                    }
                    else if ((int)SafeManager.Instance.Get("BE_Friend_ListType") == 2)
                    {
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_Invite).ToString(), new object[] { });
                    }
                    else if ((int)SafeManager.Instance.Get("BE_Friend_ListType") == 3)
                    {
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_Invite).ToString(), new object[] { });
                    }
                }
                break;

            case eTarget.WuYing_Battle:
                RankingStruct[] tempPlayerStruts = DataModule.GetDataCenterForGUI().allWuYingRankingStruct;
                int tempRanking = -1;
                // Scans every entry without stopping, so with duplicate ids the last match's
                // ranking wins. No match leaves the ranking at -1.
                foreach (var tempPlayerStrut in tempPlayerStruts)
                {
                    if (tempPlayerStrut.playerID == PlayerID)
                    {
                        tempRanking = tempPlayerStrut.playerRanking;
                    }
                }

                // Adds a new ColosseumChallengeBtnLogic to this object on every click and runs it
                // at once with the found ranking.
                ColosseumChallengeBtnLogic pTemp = this.gameObject.AddComponent<ColosseumChallengeBtnLogic>();
                pTemp.targetRank = tempRanking;
                pTemp.CustomLogic();
                break;


            default:
                TeldatiaDebug.Log(typeof(SoulBtnLogic).ToString() + " of the " + gameObject.name + " has not target.");
                break;
        }
    }
}
