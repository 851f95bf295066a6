/*
 * Start adds a button whose button-up handler opens the on-screen keyboard. While that keyboard is
 * active, Update copies its text into tempStr every frame, and it drops the reference once the
 * keyboard closes. SetGameText writes tempStr, or one "*" per character when isPassword is set,
 * into textMember[0] of the child found by targetTextName. setTargetTextObj must run before any
 * SetGameText call, which Start does in that order. SetText lets other code replace the text
 * directly.
 */
using UnityEngine;

/// <summary>
/// Text field that opens the on-screen keyboard when tapped and mirrors its text into a named child
/// TeldatiaUIText.
/// </summary>
public class TeldatiaLayerKeyInText : TeldatiaLayerExtenBase {
	#region variable
	private const string passwordSymbol = "*";
	public int wordLimit = -1;
	public string targetTextName = string.Empty;
	private TeldatiaUIText targetText;
	public bool isPassword;
	

	private TouchScreenKeyboard phoneKeyboard;

	private string tempStr = string.Empty;
	private Rect textRect = new Rect();
	private GUIStyle textStyle = new GUIStyle();
	private Vector2 nowWH = Vector2.zero;
	#endregion
	public string GetText()
	{
		return tempStr;
	}
	public void SetText(string s)
	{
		tempStr = s;
		SetGameText();
	}
	
	public void Start()
	{
		gameObject.AddComponent<ButtonExternBase>();
		gameObject.AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = OpenKeyboard;
		setTargetTextObj();
		SetGameText();
	}
	
	public void OpenKeyboard()
	{
		// Starts the keyboard with the current text, the default layout, and autocorrection and
		// multiline both off.
		phoneKeyboard = TouchScreenKeyboard.Open(tempStr, TouchScreenKeyboardType.Default ,false, false);
	}
	
	
	public void Update()
	{
		if(phoneKeyboard != null)
		{
			if(!phoneKeyboard.active)
			{
				phoneKeyboard = null;
			}
			else
			{
				tempStr = phoneKeyboard.text;
				SetGameText();
			}
		}
		
	}
	
	private void SetGameText()
	{
		char[] tempChar = tempStr.ToCharArray();
		if (isPassword)
		{
			string tempStar = string.Empty;
			// Masking keeps only the length, so "abc" shows as "***".
			foreach(char c in tempChar)
			{
				tempStar += passwordSymbol;
			}
			targetText.textMember[0].attentionData = tempStar;
		}
		else
		{
			targetText.textMember[0].attentionData = tempStr;
		}
	}
	
	public void setTargetTextObj()
	{
		targetText = GetTextByName(gameObject, targetTextName);
	}
	
	/// <summary>
	/// Looks only at direct children and returns the first one whose name matches. It returns null
	/// for an empty name or when nothing matches.
	/// </summary>
	public TeldatiaUIText GetTextByName( GameObject fatherObject , string tempName)
	{
		TeldatiaUIText targetOject = null;
		if (tempName != string.Empty)
		{
			for (int num = 0; num < fatherObject.transform.childCount; num++)
			{
				if (fatherObject.transform.GetChild(num).transform.name == tempName)
				{
					targetOject = fatherObject.transform.GetChild(num).GetComponent<TeldatiaUIText>();
					break;
				}
			}
			
		}
		
		return targetOject;
	}

}
