/*
 * Fills one chat line with a sender name, VIP text and message body taken from a
 * semicolon-separated record. It wraps the body into at most three lines and moves the end-line
 * picture to match. DoStart must run first, because it fills the object slots. DoGetMethod then
 * redraws only when the record differs from the last one shown. SetChangeLine writes LineCount,
 * and DoGetMethod reads it right after to pick an EndLineV3 offset.
 */
using UnityEngine;

public class Evnenia_ChatRoom_Content : Evnenia_Base_Display, IDataCenterAdhesives
{
	
	private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
	
	/// <summary>
	/// End-line offsets for one, two and three lines of text. The index is LineCount - 1, so
	/// LineCount must stay between 1 and 3.
	/// </summary>
	private Vector3[] EndLineV3 = new Vector3[3]{new Vector3(0, -40, 0), new Vector3(0, -60, 0), new Vector3(0, -80, 0)};
	
	/// <summary>
	/// Line budget in weighted units, where ASCII counts 1 and other characters count 2. So 44 fits
	/// 44 ASCII or 22 wide characters.
	/// </summary>
	public int LineMaxWordCount = 44;
	
	public int LineCount = 1;
	
	private string NowAttentionData = "";
		
	private Font font;
	
	private float textWidth;
	
	private enum eObjName
	{
		None = -1,
		
		//玩家姓名
		Text_PlayerName,
		
		//玩家ＶＩＰ
		Text_PlayerVIP,
		
		//聊天內容
		Text_ChatContent,
		
		//結尾橫線
		Pic_EndLine,
		
		//玩家ＶＩＰ資訊
		VipInfo,
		
		MAX,
	}
	
	public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
	{ 
		if(attentionData == "" || attentionData == null)
			return;
		
		if(NowAttentionData == attentionData) return;
		
		// The record needs at least four fields. Field 0 is not read, and fields 1 to 3 are the
		// name, the VIP level and the body.
		string[] temp = attentionData.Split(';');
		
		ChangeText(temp[1], ref mObjectList[(int)eObjName.Text_PlayerName]);
		
		ChangeText(DC.GetGameText(eGameText.VIP_LEVEL, temp[2]), ref mObjectList[(int)eObjName.Text_PlayerVIP]);
		
		ChangeText(SetChangeLine(temp[3]), ref mObjectList[(int)eObjName.Text_ChatContent]);
		
		mObjectList[(int)eObjName.Pic_EndLine].transform.localPosition = EndLineV3[LineCount-1];
		
		NowAttentionData = attentionData;
	}

	public void DoDestroy()
	{
	
	}

	
	public void DoStart(GameObject targetObject, object datacenter, string attentionData)
	{
		this.SetUpData(datacenter);
		
		FindGameObject(ref mObjectList, targetObject);
		
		font = mObjectList[(int)eObjName.Text_ChatContent].GetComponent<TextMesh>().font;
		
		mObjectList[(int)eObjName.VipInfo].SetActive(DC.functionStateService.isStoreExchangeCode);	//暂有专属兑换码，才开此功能
	}
	
	/// <summary>
	/// Appends '#' each time the running width reaches LineMaxWordCount, and stops when a third
	/// break would be added. With 44, a 50-character ASCII body gives 44 characters, '#', then 6
	/// more, with LineCount 2. Exactly 44 ASCII characters already ends in '#' with LineCount 2.
	/// </summary>
	public string SetChangeLine(string text)
	{
		int checkCount = 0;
		
		int now_lineCount = 1;
		
		string result_text = "";
		foreach(char c in text)
		{
			// A wide character can overshoot the limit: 43 ASCII characters followed by one wide
			// character reach 45, which still triggers the break.
			checkCount += (c < 128 ? 1 : 2);
			result_text += c;
			
			if(checkCount >= LineMaxWordCount)
			{
				result_text += "#";
				checkCount = 0;
				now_lineCount++;
			}
			
			if(now_lineCount > 3)
			{
				now_lineCount = 3;
				break;
			}
		}
		
		LineCount = now_lineCount;
		
		return result_text;
	}
	
	protected override int GetEnumFromString(string iObjectName)
    {
		switch (iObjectName)
		{
			case "CharName":
				return (int)eObjName.Text_PlayerName;
			
			case "VipText":
				return (int)eObjName.Text_PlayerVIP;
			
			case "CharContent":
				return (int)eObjName.Text_ChatContent;
			
			case "EndLine":
				return (int)eObjName.Pic_EndLine;

			case "VipInfo":
				return (int)eObjName.VipInfo;
		}
		
		return -1;        
    }	
}
