/*
 * Drives the guide's nickname screen. Start finds the layout under L_Guide_Name, sets its labels
 * from game text, prefills the name field from gen1, and wires the agree toggle, the random-name
 * button and the confirm button. Confirm checks the agreement flag, then checks the name for
 * emptiness, a length of at most 10 and characters from TheInvalid. Only after those checks pass
 * does it store the name as playerTmpName and run SetUserNameCommand behind a loading dialog. The
 * server reply arrives as OnSetUserNameRes: codes 1 and 2 promote playerTmpName to playerName and
 * switch views, and any other code shows a dialog. Static helpers measure names and fit strings to
 * a pixel width with a font.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Evnenia_Guide_Name : Evnenia_0 {

	/// <summary>
	/// Characters rejected in a nickname: comma, space, semicolon and apostrophe.
	/// </summary>
	private static string TheInvalid = @", ;'";

    /// <summary>
    /// Layer holding the TeldatiaLayerKeyInText that GetUserName and SetUserName read and write.
    /// </summary>
    private Transform enterLayer;

    private INicknameGenerator gen1;
    private INicknameGenerator gen2;

    private string name;

    /// <summary>
    /// Agreement to the rules starts checked; confirm is refused while this flag is false.
    /// </summary>
    private bool isAgree = true;

    public override void Awake()
    {
        // Both generators are built from nickname text tables; the code in this class draws names
        // only from gen1.
        this.gen1 = new NicknameGenerator1(dc.GetNickNameText(eNickNameText.NAME_1), dc.GetNickNameText(eNickNameText.NAME_2));
        this.gen2 = new NicknameGenerator2(dc.GetNickNameText(eNickNameText.NAME_3), dc.GetNickNameText(eNickNameText.WORD_SYMBOL), dc.GetNickNameText(eNickNameText.WORD_CHAR));
        this.OnMessageEvent += messageHandler;
        BeginLoadRes();
    }

    protected override System.Collections.IEnumerator LoadRes()
    {
        var fileList = new List<string>();
        var waits = assets.LoadMany(fileList);
        // Polls each frame until LoadMany's collection is empty, then calls EndLoadRes.
        while (waits.Count > 0)
        {
            yield return null;
        }

        EndLoadRes();
    }
	
	protected override void Start()
	{
		Transform t = transform; 
		
		// Transform.Find returns null when a child is missing, so the later lookups on it depend
		// on these exact names existing in the layout.
		Transform L_Guide_Name = t.Find("L_Guide_Name");
		enterLayer = L_Guide_Name.Find("enterLayer");
		Transform enterBg = enterLayer.Find("enterBg");
		Transform enterText = enterLayer.Find("enterText");
		Transform Global_Background01 = L_Guide_Name.Find("Global_Background01");
		Transform nameBtn2 = L_Guide_Name.Find("nameBtn2");
		Transform Global_SpcBtn2 = nameBtn2.Find("Global_SpcBtn");
		Transform nameBtnShadow2 = nameBtn2.Find("nameBtnShadow2");
		Transform nameBtnText2 = nameBtn2.Find("nameBtnText2");
		this.ChangeText(nameBtnText2, eGameText.GUIDE_NAME2);
		this.ChangeText(nameBtnShadow2, eGameText.GUIDE_NAME2);

		
		Transform nameBtn1 = L_Guide_Name.Find("nameBtn1");
		Transform Global_SpcBtn1 = nameBtn1.Find("Global_SpcBtn");
		Transform nameBtnShadow1 = nameBtn1.Find("nameBtnShadow1");
		Transform nameBtnText1 = nameBtn1.Find("nameBtnText1");
		this.ChangeText(nameBtnText1, eGameText.GUIDE_NAME1);
		this.ChangeText(nameBtnShadow1, eGameText.GUIDE_NAME1);
		
		Transform yesBtn = L_Guide_Name.Find("yesBtn");
		Transform btnShadow = yesBtn.Find("btnShadow");
		Transform btnText = yesBtn.Find("btnText");
		Transform Global_BtnBg08 = yesBtn.Find("Global_BtnBg08");
		this.ChangeText(btnText, eGameText.CONFIRM);
		this.ChangeText(btnShadow, eGameText.CONFIRM);
		
		Transform titleText1 = L_Guide_Name.Find("titleText1");
		Transform titleText2 = L_Guide_Name.Find("titleText2");
		this.ChangeText(titleText1, eGameText.GUIDE_TITLE1);
		this.ChangeText(titleText2, eGameText.GUIDE_TITLE2);

        jNode g_n = new jNode(L_Guide_Name);

        // The first name button is hidden; only nameBtn2 generates names.
        nameBtn1.gameObject.SetActive(false);

        // The rule URL text is used as the label of the web button.
        string url = dc.GetGameText(eGameText.ZHEN_SHEN_GAME_RULE);
        var txt_agree = g_n.Find("agreeText");
        txt_agree.ChangeText(dc.GetGameText(eGameText.AGREE_ZHEN_SHEN_GAME_RULE));

        var btn_agree = g_n.Find("agreeBtn");
        var agree = btn_agree.Find("agree");
        var noAgree = btn_agree.Find("noAgree");
        agree.SetActive(isAgree);
        noAgree.SetActive(!isAgree);
        // Each click flips the flag and shows exactly one of the agree and noAgree marks.
        btn_agree.OnClick(() =>
        {
            isAgree = !isAgree;
            agree.SetActive(isAgree);
            noAgree.SetActive(!isAgree);
        });

        var gotoWeb = g_n.Find("goToWebBtn");
        gotoWeb.Find("goToWebBtnText").ChangeText(url);
        gotoWeb.Find("goToWebBtnShadow").ChangeText(url);
        gotoWeb.OnClick(() =>
        {
        });


        // Each click replaces the field with a fresh gen1 name.
        nameBtn2.gameObject.AddComponent<FuMoButtonLogic>().OnClick(delegate
        {
            SetUserName(gen1.Next());
        });

        yesBtn.gameObject.AddComponent<FuMoButtonLogic>().OnClick(delegate
        {
            // Checks run in order: agreement, empty name, length, then invalid characters. The
            // first failure shows its dialog and stops the rest.
            if(isAgree)
            {
                name = GetUserName();
                if (string.IsNullOrEmpty(name))
                {
                    dc.GetDialogController().ShowDialog(
                        dc.GetGameText(eGameText.MSG_C_ERROR_CODE),
                        dc.GetGameText(eGameText.MSG_C_NICKNAME_NOT_KEY_IN),
                        dc.GetGameText(eGameText.CONFIRM),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty);
                }
                else
                {
                    // Measured with GetStringLength, so up to 10 characters below 128, or 5
                    // characters at 128 or above, pass.
                    if (GetStringLength(name) > 10)
                    {
                        dc.GetDialogController().ShowDialog(
                            dc.GetGameText(eGameText.MSG_C_ERROR_CODE),
                            dc.GetGameText(eGameText.MSG_C_NICKNAME_TOO_LONG),
                            dc.GetGameText(eGameText.CONFIRM),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty);
                    }else if (ContainsInvalidChar(name))
                    {
                        dc.GetDialogController().ShowDialog(
                            dc.GetGameText(eGameText.MSG_C_ERROR_CODE),
                            dc.GetGameText(eGameText.MSG_C_NICKNAME_ILLEAGAL),
                            dc.GetGameText(eGameText.CONFIRM),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty);
                    }else
                    {
                        // The loading dialog shows a random tips NPC line, or empty text if none
                        // is found. It stays up until the OnSetUserNameRes handler closes it.
                        var npc = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
                        string temp = npc == null ? string.Empty : npc.context;
                        dc.GetDialogController().ShowLoading(temp);

                        ((IDataForLogic)dc).playerTmpName = name;
                        commandSystem.Execute(typeof(SetUserNameCommand).ToString());
                    }
                }
            }else
            {
                dc.GetDialogController().ShowDialog(
                    dc.GetGameText(eGameText.MSG_T_PLEASE_CHECK_ZHEN_SHEN_RULE),
                    dc.GetGameText(eGameText.MSG_C_PLEASE_CHECK_ZHEN_SHEN_RULE),
                    dc.GetGameText(eGameText.CONFIRM),
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);
            }            
        });

        // Prefills the field so the player can confirm without typing.
        SetUserName(gen1.Next());
	}
	
	protected override void Update()
	{
		
	}
	
	protected override void Destroy()
	{
	}
	
	private void messageHandler(eMsgCode msgCode, params object[] iObject)
	{
		switch (msgCode)
		{
            case eMsgCode.OnSetUserNameRes:
                {
                    // Closes the loading dialog that the confirm button opened before acting on
                    // the result.
                    dc.GetDialogController().CloseLoading();
                    SetUserNameResPacket packet = (SetUserNameResPacket)iObject[0];


                    switch (packet.errorCode)
                    {
                        // Code 1 opens the fighting view, adds GuideStageModule1 and then opens
                        // the global GUI view.
                        case 1:
                            {
                                ((IDataForLogic)dc).playerName = ((IDataForLogic)dc).playerTmpName;

                                TeldatiaGUIManager.Instance.ChangeView(
                                    "TAll",
                                    string.Empty,
                                    string.Empty,
                                    "Fighting",
                                    "V_Fighting_TAll",
                                    false,
                                    false);

                                StageModule module = TeldatiaModuleManager.Instance.AddModule<GuideStageModule1>();

                                TeldatiaGUIManager.Instance.ChangeView(
                                    "TGUI",
                                    string.Empty,
                                    string.Empty,
                                    "Global",
                                    "V_Global__TGUI",
                                    false,
                                    false);
                            }
                            break;
                        // Code 2 opens the global GUI and the player's own info view, then shows
                        // the dialog built from the REACHED_REPUTATION and EXCHANGE_SUSCESS texts.
                        case 2:
                            {
                                ((IDataForLogic)dc).playerName = ((IDataForLogic)dc).playerTmpName;

                                TeldatiaGUIManager.Instance.ChangeView(
                                    "TGUI",
                                    string.Empty,
                                    string.Empty,
                                    "Global",
                                    "V_Global__TGUI",
                                    false,
                                    false);

                                TeldatiaGUIManager.Instance.ChangeView(
                                    "TInfo2",
                                    string.Empty,
                                    string.Empty,
                                    "View",
                                    "V_View_Player_Self_TInfo2",
                                    true,
                                    true);

                                dc.GetDialogController().ShowDialog(
                                    dc.GetGameText(eGameText.MSG_C_REACHED_REPUTATION),
                                    dc.GetGameText(eGameText.MSG_T_EXCHANGE_SUSCESS),
                                    dc.GetGameText(eGameText.CONFIRM),
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty);
                            }
                            break;
                        // Code -1 replaces the rejected name with a newly generated one before
                        // reporting it as illegal.
                        case -1:
                            SetUserName(gen1.Next());
                            dc.GetDialogController().ShowDialog(
                                dc.GetGameText(eGameText.MSG_C_ERROR_CODE, packet.errorCode),
                                dc.GetGameText(eGameText.MSG_C_NICKNAME_ILLEAGAL),
                                dc.GetGameText(eGameText.CONFIRM),
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty);
                            break;
                        // Code -2 reports too little ECOIN and code -3 a duplicate name; both
                        // leave the field unchanged.
                        case -2:
                            dc.GetDialogController().ShowDialog(
                                dc.GetGameText(eGameText.MSG_C_ERROR_CODE, packet.errorCode),
                                dc.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_ECOIN_NOT_ENOUGH),
                                dc.GetGameText(eGameText.CONFIRM),
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty);
                            break;
                        case -3:
                            dc.GetDialogController().ShowDialog(
                                dc.GetGameText(eGameText.MSG_T_SET_NAME_FAILED),
                                dc.GetGameText(eGameText.MSG_C_NAME_DUPLICATE),
                                dc.GetGameText(eGameText.CONFIRM),
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty);
                            break;
                        // Any other code shows a generic error that includes the code.
                        default:
                            dc.GetDialogController().ShowDialog(
                                dc.GetGameText(eGameText.MSG_C_ERROR_CODE),
                                dc.GetGameText(eGameText.MSG_C_ERROR_CODE, packet.errorCode),
                                dc.GetGameText(eGameText.CONFIRM),
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty);
                            break;
                    }
                }
                break;
		}
	}

    string GetUserName()
    {
        return enterLayer.GetComponent<TeldatiaLayerKeyInText>().GetText();
    }

    void SetUserName(string name)
    {
        enterLayer.GetComponent<TeldatiaLayerKeyInText>().SetText(name);
    }

    /// <summary>
    /// Counts characters below 128 as 1 and all others as 2; for example, "ab" plus two characters
    /// at 128 or above gives 2 + 4 = 6. Counting is per UTF-16 char, so a surrogate pair counts 4.
    /// </summary>
    public static int GetStringLength(string text)
    {
        int len = 0;
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            len += c < 128 ? 1 : 2;
        }

        return len;
    }

	/// <summary>
	/// Returns true at the first character found in TheInvalid; an empty name returns false.
	/// </summary>
	private bool ContainsInvalidChar(string text){
	
		char[] chars = text.ToCharArray();
		
		for (int i = 0; i < chars.Length; i++) {
			char c = chars [i];
			if (TheInvalid.Contains (c))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Cuts the string at the first character that would pass iPixLimit and appends iOmit. If the
	/// font fits three characters, "abcde" becomes "abc...".
	/// </summary>
	public static string GetAutoStringWhithOmit (string iString, float iPixLimit, Font iFont, string iOmit = "...")
	{
		int oLineCount = 0;
		return GetAutoNewLineString (iString, iPixLimit, iFont, out oLineCount, false, iOmit);
	}
	
	/// <summary>
	/// Wraps by inserting "\r\n" before each character that would pass iPixLimit. If the font fits
	/// three characters, "abcde" becomes "abc\r\nde".
	/// </summary>
	public static string GetAutoStringWhithOffLine (string iString, float iPixLimit, Font iFont)
	{
		int oLineCount = 0;
		return GetAutoNewLineString (iString, iPixLimit, iFont, out oLineCount, true);
	}
	
	/// <summary>
	/// Builds the result one character at a time. sbBuffer holds the current line, lContent holds
	/// the text measured with iFont through GUIStyle.CalcSize, and resultString holds the finished
	/// lines.
	/// </summary>
	private static string GetAutoNewLineString (string iString, float iPixLimit, Font iFont, out int oLineCount, bool iIsSaveOverWidth, string iSeparator = "")
	{
		oLineCount = 0;
		GUIStyle lFont = new GUIStyle ();
		GUIContent lContent = new GUIContent ();
		
		lFont.font = iFont;
		string resultString = string.Empty;
		string sbBuffer = string.Empty;
		string lOneStr = string.Empty;
		
		for (int i = 0; i < iString.Length; i++) {
			lOneStr = iString.Substring (i, 1);
			
			// A '\n' character ends the line as written and resets the measured width.
			if (lOneStr == "\r\n" || lOneStr == "\n") {
				sbBuffer += lOneStr;
				oLineCount++;
				resultString += sbBuffer;
				sbBuffer = string.Empty;
				lContent.text = string.Empty;
				continue;
			}
			
			lContent.text += lOneStr;
			
			// The new character has pushed the measured line past iPixLimit.
			if (lFont.CalcSize (lContent).x > iPixLimit) {
				if (iIsSaveOverWidth) {
					sbBuffer += "\r\n";
				} else {
					sbBuffer += iSeparator;
					// Truncation mode stops here: the overflowing character is dropped, and the
					// buffer with the separator is added after the loop.
					break;
				}
				
				oLineCount++;
				resultString += sbBuffer;
				// The overflowing character starts both the next line and its measured width.
				sbBuffer = lOneStr;
				lContent.text = lOneStr;
				continue;
			} else {
				sbBuffer += lOneStr;
				continue;
			}
			
		}
		
		// Adds the last partial line, and the count includes it, so "abc\r\nde" reports 2 lines.
		resultString += sbBuffer;
		
		//結束另開一行
		oLineCount++;
		
		return resultString;
	}
}
