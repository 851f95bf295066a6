/*
 * Lets the player pick and submit a new nickname. Awake builds two nickname generators from text
 * tables, subscribes the message handler and starts resource loading. Start wires child objects
 * found by name, fills in a random name from gen1 and attaches the click handlers. The confirm
 * button checks the typed name locally, stores it in dc.playerTmpName and runs SetUserNameCommand.
 * The server answer arrives in messageHandler as OnSetUserNameRes, which copies playerTmpName into
 * dc.playerName only on the two success codes. The static text helpers at the end wrap or truncate
 * strings by measuring their width with a Font through GUIStyle.CalcSize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using static TeldatiaAssetModule;
using System.Linq;
public class Evnenia_Global_ChangeName : Evnenia_0 {
	Transform _Player;
	private INicknameGenerator gen1;
	private INicknameGenerator gen2;
	/// <summary>
	/// Set from the input field each time confirm is pressed, before any validation runs.
	/// </summary>
	private string name;

	/// <summary>
	/// Characters rejected by ContainsInvalidChar: comma, space, semicolon and apostrophe. Any one
	/// of them anywhere in the name fails the check.
	/// </summary>
	static string TheInvalid = ", ;'";

	public override void Awake() {
		// gen1 supplies every random name this class puts in the field. Both generators take their
		// word lists from the nickname text tables.
		gen1 = new NicknameGenerator1( dc.GetNickNameText( eNickNameText.NAME_1 ),
		                               dc.GetNickNameText( eNickNameText.NAME_2 ) );
		gen2 = new NicknameGenerator2( dc.GetNickNameText( eNickNameText.NAME_3 ),
		                               dc.GetNickNameText( eNickNameText.WORD_SYMBOL ),
		                               dc.GetNickNameText( eNickNameText.WORD_CHAR ) );

		// Subscribing here, before Start, lets the response be handled as soon as a request can be
		// sent. messageHandler reacts only to OnSetUserNameRes.
		OnMessageEvent += messageHandler;
		BeginLoadRes();
	}

	/// <summary>
	/// Requests an empty pack list, then yields one frame per pass while the returned wait list
	/// still has entries. EndLoadRes runs only once that list reports nothing pending.
	/// </summary>
	protected override IEnumerator LoadRes() {
		List<string> targetAssetPackIDList = new List<string>();
		List<TeldatiaWWW> waits = assets.LoadMany( targetAssetPackIDList );

		while( waits.Count > 0 ) {
			yield return null;
		}
		EndLoadRes();
	}

	protected override void Start() {
		var _Change_ = transform;
		// Every lookup below is by child name under L_View_Player_Name_TGUI. Transform.Find
		// returns null for a missing child, so renaming a node in the prefab breaks the later Find
		// or AddComponent call on it.
		var L_View_Scrollview_IDChange_ConfirmName_TGUI = _Change_.Find("L_View_Player_Name_TGUI");
		
		// _Player holds the TeldatiaLayerKeyInText input used by GetUserName and SetUserName. It
		// must be set before any click handler or the initial SetUserName runs.
		_Player = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("player");
		
		var nameBg = _Player.Find("player_bg");
		var playerText = _Player.Find("player_Text");
		
		var nameTitleBg = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("nameTitleBg");
		var nameBgText = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("nameBg");
		
		var hardName = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("goodName0");
		var hardNameBtn = hardName.Find("Btn");
		var hardNameText = hardName.Find("Text");
		
		ChangeText(hardNameText, eGameText.GUIDE_NAME1);
		
		var goodName = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("goodName1");
		var goodNameBtn = goodName.Find("Btn");
		var goodNameText = goodName.Find("Text");
		
		ChangeText(goodNameText, eGameText.GUIDE_NAME2);
		
		var _YesBtn = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("Yesbtn");
		
		var YesTextShadow = _YesBtn.Find( "btnTextShadow" );
		var YesText = _YesBtn.Find( "btnText" );
		var YesBtnTextBg = _YesBtn.Find( "Global_BtnBg08" );
		
		ChangeText(YesText, eGameText.CONFIRM);
		ChangeText(YesTextShadow, eGameText.CONFIRM);
		
		var _NoBtn = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("Nobtn");
		
		var NoTextShadow = _NoBtn.Find( "btnTextShadow" );
		var NoText = _NoBtn.Find( "btnText" );
		var NoBtnTextBg = _NoBtn.Find( "Global_BtnBg09" );
		
		ChangeText(NoText, eGameText.CANCEL);
		ChangeText(NoTextShadow, eGameText.CANCEL);
		
		var leftChangeName = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("TitleText0");
		var rightChangeName = L_View_Scrollview_IDChange_ConfirmName_TGUI.Find("TitleText1");
		ChangeText(leftChangeName, eGameText.GUIDE_TITLE1);
		ChangeText(rightChangeName, eGameText.GUIDE_TITLE2);
		
		// The goodName0 entry is hidden, leaving goodName1 as the only reroll button.
		hardName.gameObject.SetActive( false );
		
		//Select another player text
		goodName.gameObject.AddComponent<FuMoButtonLogic>().OnClick(()=>{
			// Each click overwrites whatever the player typed with the next generated name.
			SetUserName( gen1.Next() );
		});
		//select change button
		_YesBtn.gameObject.AddComponent<FuMoButtonLogic>().OnClick(()=>{
			// Checks run in order and stop at the first failure: empty, then weighted length over
			// 10, then invalid characters. For example, six CJK characters weigh 12 and are
			// rejected as too long, while five (weight 10) pass.
			name = GetUserName();
			if( string.IsNullOrEmpty( name ) ){
				dc.GetDialogController().ShowDialog( dc.GetGameText( eGameText.MSG_C_ERROR_CODE ), dc.GetGameText( eGameText.MSG_C_NICKNAME_NOT_KEY_IN ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
			}else if( GetStringLength( name ) > 10 ){
				dc.GetDialogController().ShowDialog( dc.GetGameText( eGameText.MSG_C_ERROR_CODE ), dc.GetGameText( eGameText.MSG_C_NICKNAME_TOO_LONG ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
			}else if( ContainsInvalidChar( name ) ){
				dc.GetDialogController().ShowDialog( dc.GetGameText( eGameText.MSG_C_ERROR_CODE ), dc.GetGameText( eGameText.MSG_C_NICKNAME_ILLEAGAL ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
			}else{
				// The loading text is a random NPC tip, or empty when none is returned. The
				// overlay stays up until messageHandler closes it on the response.
				NpcChatData npcCD = dc.npcService.RandomNpcChatWithCondirion( eNPC.TipsText );
				var loadingTxt = npcCD == null ? string.Empty : npcCD.context;
				dc.GetDialogController().ShowLoading( loadingTxt );
				// The candidate goes into playerTmpName rather than playerName. messageHandler
				// copies it over only when the server reports success.
				dc.playerTmpName = name;
				commandSystem.Execute( typeof( SetUserNameCommand ).ToString()); 
			}
			
		});
		
		
		//no btn jump page
		_NoBtn.gameObject.AddComponent<FuMoButtonLogic>().OnClick(()=>{
			// Cancel returns to the V_Global__TGUI view without sending anything.
			TeldatiaGUIManager.Instance.ChangeView( "TGUI", "", "", "Global", "V_Global__TGUI", false, false );
		});
		
		TeldatiaDebug.Log("RandomName == " + gen1.Next() );
		// Prefills the field so the player starts with a generated name. The logged value above
		// comes from a separate Next call.
		SetUserName( gen1.Next() );
	}
    private string GetUserName( )
    {
		return _Player.GetComponent< TeldatiaLayerKeyInText >( ).GetText();
    }

    private void SetUserName( string name )
    {
        _Player.GetComponent<TeldatiaLayerKeyInText>().SetText( name );
    }
    /// <summary>
    /// Any other message code passes through the outer switch untouched. The first payload element
    /// is cast to SetUserNameResPacket, so a message with this code must carry one.
    /// </summary>
    private void messageHandler(eMsgCode msgCode, params object[] iObject) {
        switch (msgCode) {
		case eMsgCode.OnSetUserNameRes:
			// The overlay opened by the confirm button is closed before any branch, so every
			// result clears it, including unknown error codes.
			dc.GetDialogController().CloseLoading();
			SetUserNameResPacket packet = (SetUserNameResPacket)iObject[0];
			switch( packet.errorCode ){
			case (int)eUserSetting.SET_NAME_OK:
				dc.playerName = dc.playerTmpName;
				
				dc.GetDialogController().ShowDialog( string.Empty, dc.GetGameText( eGameText.MSG_C_CHANGE_NAME_SUCCESS ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
				TeldatiaGUIManager.Instance.ChangeView( "TGUI", "", "", "Global", "V_Global__TGUI", false, false );
				TeldatiaGUIManager.Instance.ChangeView( "TInfo2", string.Empty, string.Empty, "View", "V_View_Player_Self_TInfo2", true, true );
				break;
			// A rookie success skips the success dialog. Instead it opens the fighting view and
			// adds GuideStageModule1 before returning to the global view.
			case (int)eUserSetting.SET_NAME_ROOKIE_OK:
				dc.playerName = dc.playerTmpName;
				TeldatiaGUIManager.Instance.ChangeView( "TAll", "", "", "Fighting", "V_Fighting_TAll", false, false );
				var guideStageShow = TeldatiaModuleManager.Instance.AddModule<GuideStageModule1>();
				TeldatiaGUIManager.Instance.ChangeView( "TGUI", "", "", "Global", "V_Global__TGUI", false, false );
				break;
			case (int)eUserSetting.SET_NAME_FAIL_NAME_ILLEAGAL:
				// A name the server calls illegal is replaced in the field with a fresh generated
				// name before the error is shown. The other failures keep what the player typed.
				SetUserName( gen1.Next() );
				dc.GetDialogController().ShowDialog( dc.GetGameText( eGameText.MSG_C_ERROR_CODE, packet.errorCode ), dc.GetGameText( eGameText.MSG_C_NICKNAME_ILLEAGAL ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
				break;
			case (int)eUserSetting.SET_NAME_FAIL_ECOIN_NOT_ENOUGH:
				dc.GetDialogController().ShowDialog( dc.GetGameText( eGameText.MSG_C_ERROR_CODE, packet.errorCode ), dc.GetGameText( eGameText.MSG_C_PURCHASE_FAIL_ECOIN_NOT_ENOUGH ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
				break;
			case (int)eUserSetting.SET_NAME_FAIL_NAME_DUPLICATE:
				dc.GetDialogController().ShowDialog( dc.GetGameText( eGameText.MSG_T_SET_NAME_FAILED ), dc.GetGameText( eGameText.MSG_C_NAME_DUPLICATE ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
				break;
			// Unknown codes pass the numeric error code into the message body text.
			default:
				dc.GetDialogController().ShowDialog( dc.GetGameText( eGameText.MSG_C_ERROR_CODE ), dc.GetGameText( eGameText.MSG_C_ERROR_CODE, packet.errorCode ), dc.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty );
				break;
			}
			break;
        }
    }

/// <summary>
/// Weighted length used by the confirm check. Characters below 128 count 1 and all others count 2,
/// so "ab" gives 2 and "a" followed by one CJK character gives 3. It iterates UTF-16 chars, so a
/// character made of two surrogates counts 4.
/// </summary>
public static int GetStringLength(string text) {
    int length = 0;
    foreach (var c in text) {
        // all ascii code should be less than 128
        length += c < 128 ? 1 : 2;
    }
    return length;
}

	
	/// <summary>
	/// Returns true at the first character found in TheInvalid. An empty string returns false.
	/// </summary>
	private bool ContainsInvalidChar( string text ) {
        foreach (var c in text) {
            if( TheInvalid.Contains(c) ){
				return true;
			}
        }
        return false;
	}

    /// <summary>
    /// Handle the "指定显示位置后面的字符串" just like "ABDEFEED...", will auto flag the "..." display
    /// </summary>
    /// <param name="iString">full string</param>
    /// <param name="iPixLimit">if length over the pixLimit, auto new line will display "..." at last</param>
    /// <param name="iFont">manaually call Resources.Load<Font>("Fonts/File_Name")</param>
    /// <param name="iOmit">base</param>
    /// <returns></returns>
    public static string GetAutoStringWhithOmit(string iString, float iPixLimit, Font iFont, string iOmit = "...")
    {
        // Truncating mode: the line count is discarded and scanning stops at the first character
        // that would overflow.
        int t_lineCount = 0;
        return GetAutoNewLineString(iString, iPixLimit, iFont, out t_lineCount, false, iOmit);
    }

    /// <summary>
    /// Just auto new line, not Biao Dian Fu Hao Suan Fa
    /// </summary>
    /// <param name="iString">full string</param>
    /// <param name="iPixLimit">if length over the pixLimit, auto new line</param>
    /// <param name="iFont">manaually call Resources.Load<Font>("Fonts/File_Name")</param>
    /// <returns></returns>
    public static string GetAutoStringWhithOffLine(string iString, float iPixLimit, Font iFont)
    {
        // Wrapping mode: the full text is kept and "\r\n" is inserted before each character that
        // would overflow. The separator is not used in this mode.
        int t_lineCount = 0;
        return GetAutoNewLineString(iString, iPixLimit, iFont, out t_lineCount, true, string.Empty);
    }

    /// <summary>
    /// Get one New Line String returned, if don't pass the signed string, this method will return the string with '\r\n'
    /// </summary>
    /// <param name="iString">full string</param>
    /// <param name="iPixLimit">if length over the pixLimit, auto new line</param>
    /// <param name="iFont">manaually call Resources.Load<Font>("Fonts/File_Name")</param>
    /// <param name="oLineCount">append the line count when new line</param>
    /// <param name="iIsSaveOverWidth">will return whole string, except the auto '\r\n'</param>
    /// <param name="iSeparator">will use this string as the flag</param>
    /// <returns></returns>
    static string GetAutoNewLineString(string iString, float iPixLimit, Font iFont, out int oLineCount,
                                       bool iIsSaveOverWidth, string iSeparator = "")
    {
        // Width is measured by appending one character at a time to gUIContent and asking the
        // style for its size. Example with every character 10px wide and a 50px limit: "ABCDEFG"
        // wraps to "ABCDE\r\nFG" with oLineCount 2. In truncating mode it gives "ABCDE" plus the
        // separator, with oLineCount 1.
        oLineCount = 0;

        GUIStyle style = new GUIStyle();
        GUIContent gUIContent = new GUIContent();
        style.font = iFont;

        string result = string.Empty;
        string buffer = string.Empty;
        string getChar = string.Empty;
        for (int i = 0; i < iString.Length; i++)
        {
            getChar = iString.Substring(i, 1);
            // A newline character is kept in the output, ends the current line and resets the
            // measured width to zero.
            if (getChar == "\r\n" || getChar == "\n")
            {
                buffer += getChar;
                ++oLineCount;

                result += buffer;
                buffer = string.Empty;
                gUIContent.text = string.Empty;
            }
            else
            {
                gUIContent.text += getChar;

                // At this point the overflowing character is not yet in buffer. Wrapping mode
                // closes the line before it and starts the next line with it. Truncating mode
                // appends iSeparator and stops, dropping that character and everything after it.
                if (style.CalcSize(gUIContent).x > iPixLimit)
                {
                    if (iIsSaveOverWidth)
                    {
                        buffer += "\r\n";
                    }
                    else
                    {
                        buffer += iSeparator;
                        break;
                    }

                    ++oLineCount;

                    result += buffer;
                    buffer = getChar;
                    gUIContent.text = getChar;
                }
                else
                {
                    buffer += getChar;
                }
            }
        }

        // The last partial line is flushed and counted here. A string with no wraps therefore
        // reports one line, and an empty string returns empty with a count of 1.
        result += buffer;
        ++oLineCount;
        return result;
    }
}
