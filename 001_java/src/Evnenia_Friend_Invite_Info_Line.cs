/*
 * Fills one row of the LINE friend invite list. The row's attentionData is parsed as an index into
 * DC.AllLineFriend, and the row shows that friend's shortened name, picture and invite button.
 * DoStart binds the row, and DoGetMethod rebinds it whenever the adhesive's attentionData changes;
 * both go through initData. Pressing invite sends a LINE template message when an access token
 * exists outside the Windows editor, or skips that message otherwise. SendInviteMsg then marks the
 * friend as invited, saves the invited list to player prefs and sends an invite packet whose reply
 * raises message 273 or 274. nowData holds the index the row is bound to and lets late picture
 * callbacks be dropped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Evnenia_Friend_Invite_Info_Line : Evnenia_Base_Display, IDataCenterAdhesives {
    private int num = -1;
    private string nowData = string.Empty;
    private GameObject Pic_Line_PlayerPic;
    /// <summary>
    /// Adhesive on the target object; its attentionData holds the friend index as text and is
    /// compared with nowData to detect rebinding.
    /// </summary>
    private TeldatiaAdhesives EVNENIA = null;
    private LineFriend nowLineFriend;


    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    

    public enum eObjName
    {
        None = -1,
        Pic_PlayerPic,
        Pic_PlayerPic2,
        Text_Player_Line_Name,
        Btn_Invite,
        Btn_InviteOff,
        Text_Invite,
        Friend_invited_A,
        MAX,
    }


    #region ==== set up Action ====
    /// <summary>
    /// Maps a child object's name to its ObjectList slot; any other name gives -1.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Pic_PlayerPic":
                return (int)eObjName.Pic_PlayerPic;
            case "Pic_PlayerPic2":
                return (int)eObjName.Pic_PlayerPic2;
            case "Text_Player_Line_Name":
                return (int)eObjName.Text_Player_Line_Name;
            case "Btn_Invite":
                return (int)eObjName.Btn_Invite;
            case "Btn_InviteOff":
                return (int)eObjName.Btn_InviteOff;
            case "Text_Invite":
                return (int)eObjName.Text_Invite;
            case "Friend_invited_A":
                return (int)eObjName.Friend_invited_A;
        }

        return -1;
    }

	public void DoStart (GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList);
        // Must be fetched before initData, which takes the friend index from it.
        EVNENIA = targetObject.GetComponent<TeldatiaAdhesives>();

        initData();
        
	}

	public void DoGetMethod (GameObject targetObject, object datacenter, string attentionData)
    {
        // Rebuilds only when the row now points at a different friend index, so repeated calls
        // with the same data do nothing.
        if (nowData != EVNENIA.attentionData)
        {
            FindGameObject(ref ObjectList);
            initData();
        }
    }

    public void DoDestroy() {
      
    }

    private void initData() {

        nowData = EVNENIA.attentionData;
        // Convert.ToInt32 throws on text that is not a whole number, and the result must be a
        // valid index into DC.AllLineFriend.
        num = Convert.ToInt32(EVNENIA.attentionData);
        Pic_Line_PlayerPic = ObjectList[(int)eObjName.Pic_PlayerPic].transform.Find("Pic_Line_PlayerPic").gameObject;
        // The LINE picture, the invited marker and the fallback icon start hidden; SetLinePic and
        // InviteBtnCheck turn on the ones that apply.
        Pic_Line_PlayerPic.SetActive(false);
        nowLineFriend = DC.AllLineFriend[num];

        ObjectList[(int)eObjName.Friend_invited_A].SetActive(false);
        ObjectList[(int)eObjName.Pic_PlayerPic2].SetActive(false);
        SetLinePic();
  
        SetBtnLogic();
        // Mode 0 only reads the stored invite list to decide which button shows.
        InviteBtnCheck(0);
    }

    private void SetBtnLogic()
    {
        
        OnButtonUpDelegateBtnLogic BtnLogic = AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)eObjName.Btn_Invite]);
        BtnLogic.OnButtonUpHandle = () =>
        {

            List<string> MID = new List<string>();
            MID.Add(nowLineFriend.mid);

            // With no access token, or in the Windows editor, the LINE message is skipped and the
            // invite packet is sent straight away.
            if (LineSDK_PORPG.instance.AccessToken == string.Empty || Application.platform == RuntimePlatform.WindowsEditor)
            {
                SendInviteMsg();
            }
            else {
             
                // The invite packet is sent only when LINE reports success; on failure nothing
                // changes and the invite button stays active.
                LineSDK_PORPG.instance.SendLineMessage(MID, (bool b) =>
                {
                  
                    if (b)
                    {
                        Debug.Log("-----------------------------Send Line Message To Friend----------------------------------------" + nowLineFriend.mid + "   " + nowLineFriend.Name);
                        SendInviteMsg();
                    }
                }, "msg_teldatia_game_template_1");
            }



        };
    }

    private void SendInviteMsg()
    {
        // The friend is marked invited and saved before the server replies, and that mark stays
        // whatever errorCode the reply carries.
        InviteBtnCheck(1);

      LineFriendInvitePacket packet = new LineFriendInvitePacket()
                    {
                        lineMid = nowLineFriend.mid
                    };


      INetworkModule mod = (INetworkModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule");


      mod.AddPacketHandler(PacketType.LineFriendInvitePacketRes, (GamePacket iPacket) =>
      {
          LineFriendInvitePacketRes res = iPacket as LineFriendInvitePacketRes;

          UnityEngine.Debug.Log("packet.errorCode : " + res.errorCode);

          // Codes 0 and 1 both count the invite, and 1 raises 274 instead of 273; these are the
          // codes Evnenia_Friend_Invite_Line.OnMessageHandle reacts to. Code 2 only logs, and any
          // other code changes nothing.
          switch (res.errorCode)
          {
              case 0:
                  DC.invite_count++;
                  TeldatiaModuleManager.Instance.SendMessage(string.Empty, 273);
                  break;
              case 1:
                  DC.invite_count++;
                  TeldatiaModuleManager.Instance.SendMessage(string.Empty, 274);
                  break;
              case 2:
                  Debug.Log("------------Over Invite Limit-----------");
                  break;
              default:
                  break;
          }

      }, PacketCopyNumber.SINGLE);
     

            mod.SendPacket(packet);
        
    }

    /// <summary>
    /// Mode 1 records the current friend as invited and shows the invited state; any other value
    /// only syncs the buttons with the stored list.
    /// </summary>
    private void InviteBtnCheck(int i) {
        if(i == 1){
            DC.InviteLineFriendList.Add(nowLineFriend.mid);

            PlayerPrefsModule mod = TeldatiaModuleManager.Instance.FindModule<PlayerPrefsModule>() as PlayerPrefsModule;
            string s = string.Empty;
            // Joins the whole list with commas, so ids a and b give "a,b", and saves it under
            // InviteLineFriendList.
            foreach (string key in DC.InviteLineFriendList)
            {
                if (s == string.Empty)
                {
                    s += key;
                }
                else {
                    s = s + "," + key;
                }
            }
            mod.SetString("InviteLineFriendList", s, true);

            SetInviteBtn(false);
            ObjectList[(int)eObjName.Friend_invited_A].SetActive(true);
        }else{
            if (DC.InviteLineFriendList.Contains(nowLineFriend.mid)) {
                SetInviteBtn(false);
            }else{
                SetInviteBtn(true);
            }
        }

    }

    /// <summary>
    /// Exactly one of the active and disabled invite buttons is visible at a time.
    /// </summary>
    private void SetInviteBtn(bool b) {
        ObjectList[(int)eObjName.Btn_Invite].SetActive(b);
        ObjectList[(int)eObjName.Btn_InviteOff].SetActive(!b);

    }

    private void SetLinePic()
    {
        string s = string.Empty;

        s = nowLineFriend.PicURL;

        string a = string.Empty;

        char w;

        int l = 0;


        //字串切割
        string str = nowLineFriend.Name;
        // Cuts the name at a weight of 20, with ASCII counting 1 and any other character 2, and
        // keeps the character that reaches the limit. For example, 18 ASCII letters followed by
        // one Chinese character give 18+2=20, so 19 characters are kept.
        for (int j = 0; j < str.Length; j++)
        {
            w = str[j];
            l += (int)w < 128 ? 1 : 2;

            a += w;
            if (l >= 20)
            {
                break;
            }
        }


        Font ft = ObjectList[(int)eObjName.Text_Player_Line_Name].GetComponent<TextMesh>().font;
        a = LineSDK_PORPG.InvisibleString_ToVisible(a, ft);


        ChangeText(a,ref ObjectList[(int)eObjName.Text_Player_Line_Name]);
        ChangeText(DC.GetGameText(eGameText.FRIEND_INVITE), ref ObjectList[(int)eObjName.Text_Invite]);
        // Captures the bound index so that a picture arriving after the row has been rebound to
        // another friend is dropped.
        string requestData = nowData;
        LineSDK_PORPG.instance.GetLineFriendPic(s, (material) =>
        {
     
            if (requestData != nowData) return;
            // A loaded texture goes on the LINE picture; with no texture, the default icon is
            // shown in the second picture slot instead.
            if (material.mainTexture != null)
            {
                if (Pic_Line_PlayerPic == null) return;
                Pic_Line_PlayerPic.renderer.material = material;
                Pic_Line_PlayerPic.SetActive(true);
            }
            else {

                if (ObjectList[(int)eObjName.Pic_PlayerPic2] == null) return;
                TeldatiaThread.Start(ChangeIconList(new string[] { "soulcard_icon_default" }, new GameObject[] { ObjectList[(int)eObjName.Pic_PlayerPic2] }, false));
                ObjectList[(int)eObjName.Pic_PlayerPic2].SetActive(true);
                
            }
            
          

        });

        
    }

    /// <summary>
    /// 設置物件的隱藏或顯示
    /// </summary>
    /// <param name="status">物件狀態</param>
    public void SetObjectStatus(bool status)
    {
        // Every slot must hold an object, because a null entry throws here.
        foreach (GameObject o in ObjectList)
        {
            o.SetActive(status);
        }
    }
    

    #endregion
}
