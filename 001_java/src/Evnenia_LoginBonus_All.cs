/*
 * Runs a login bonus screen of nine gift boxes. DoStart finds the scene objects, attaches an
 * Evnenia_LoginBonusBtn to each collider, starts every box's standby animation, preloads reward
 * icons and blocks touch for one second. DoGetMethod polls SafeManager for the click flag those
 * buttons set, and each click opens the tapped box with the next bonus item in order. Once as many
 * boxes are open as there are bonus entries, ShowAll reveals the rest with random rewards, runs
 * the receive command and, a second later, opens the reward summary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_LoginBonus_All : Evnenia_Base_Display,IDataCenterAdhesives
{
	
	public enum eObjName{
		None = -1 ,
		msg1 = 0,
		msg2,
		msgText,
		msgShadow,
		box_01,
		box_02,
		box_03 ,
		box_04 ,
		box_05 ,
		box_06 ,
		box_07 ,
		box_08 ,
		box_09 ,
		boxCollider_01,
		boxCollider_02,
		boxCollider_03,
		boxCollider_04,
		boxCollider_05,
		boxCollider_06,
		boxCollider_07,
		boxCollider_08,
		boxCollider_09,
		MAX
	}

	/// <summary>
	/// Indexed by eObjName, so the order of enum members must match the slots the rest of the class
	/// reads.
	/// </summary>
	public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

	/// <summary>
	/// Number of boxes ShowAll scans; it equals the nine box_ and boxCollider_ entries in eObjName.
	/// </summary>
	private const int BOXLIMIT = 9;

	/// <summary>
	/// One GameObject[] per box, added in DoStart's loop order, so index 0 to 8 is the box number
	/// PlayAnimation receives.
	/// </summary>
	public ArrayList boxObjects = new ArrayList();
	/// <summary>
	/// Box numbers in the order they were tapped; its Count selects which BonusItem entry the
	/// latest tap reveals.
	/// </summary>
	private List<int> OpenBoxNum = new List<int>();

	public enum boxObjName{
		None = -1 ,
		gift_box = 0,
		MAX
	}
	
	public enum boxState{
		None = -1 ,
		login_gift_standby = 0,
		login_gift_show ,
		login_gift_open_01 ,
		login_gift_into_0,
		Max
	}
	
	public enum boxChildName{
		None = -1 ,
		gift_carda = 0,
		gift_cardbc,
		gift_text,
		ParticleSystem,
		MAX,
	}

	public enum msgObjName{
		None = -1 ,
		msgText ,
		msgShadow ,
		MAX ,
	}

	/// <summary>
	/// AllItem is the whole reward table, used for preloading and for random fillers in unopened
	/// boxes; BonusItem holds what the player actually gets.
	/// </summary>
	private LoginRewardData[] AllItem ;
	private ItemStruct[] BonusItem ;
	private ItemData[] AllItemData ;

	private GameObject[] msg1 = new GameObject[(int)msgObjName.MAX];
	private GameObject[] msg2 = new GameObject[(int)msgObjName.MAX];

	public void DoStart(GameObject targetObject,object datacenter,string attentionData){
		SetUpData(datacenter,attentionData,targetObject);
		AllItemData = (ItemData[])DC.LoadSourceData<ItemData>();
		BonusItem = DC.playerService.GetLoginBonus();
		AllItem = (LoginRewardData[])DC.LoadSourceData<LoginRewardData>();

		this.FindGameObject<Transform>(ref ObjectList, TargetObject, null);
		this.FindGameObject(ref msg1 , ObjectList[(int)eObjName.msg1] , GetMsgEnum) ;
		this.FindGameObject(ref msg2 , ObjectList[(int)eObjName.msg2] , GetMsgEnum) ;

		// Touch stays off until ShowLoadingDelay turns it back on one second later.
		TeldatiaGUIManager.Instance.SetTouchStatus (false); 

		for(int i = (int)eObjName.boxCollider_01 ;  i <= (int) eObjName.boxCollider_09 ; i ++)
		{
			// Box number is the offset from the first collider, e.g. boxCollider_03 is 15, and 15
			// - 13 gives 2.
			ObjectList[i].AddComponent<Evnenia_LoginBonusBtn>().boxNum = i-((int)eObjName.boxCollider_01) ;

			GameObject[] tempObject = new GameObject[(int)boxObjName.MAX] ;
			// Subtracting 9 maps a collider to its box, e.g. boxCollider_01 (13) to box_01 (4);
			// this relies on both runs of nine being adjacent in eObjName.
			this.FindGameObject<Transform>(ref tempObject , ObjectList[i-9] , GetBoxEnum) ;
			boxObjects.Add(tempObject);
			TeldatiaThread.Start(PlayAnimation( i-((int)eObjName.boxCollider_01) ,0,boxState.login_gift_standby, string.Empty)) ;
		}
		List<string> tempAssetList = new List<string>() ;
		// Icons for every reward in the table are loaded, because ShowAll may show any of them in
		// unopened boxes.
		for (int i = 0; i < AllItem.Length; i++) {
			tempAssetList.Add(GetItemData(AllItem[i].itemID).assetLittleIcon);
		}
		ITeldatiaAssetModule tempModule = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();
		tempModule.LoadMany(tempAssetList);

		ChangeText(DC.GetGameText(eGameText.RECEIVE_LOGIN_REWARD),ref msg1[(int)msgObjName.msgText],false);
		ChangeText(DC.GetGameText(eGameText.RECEIVE_LOGIN_REWARD),ref msg1[(int)msgObjName.msgShadow],false);
		// The initial remaining count is the full number of bonus entries.
		ChangeText(DC.GetGameText(eGameText.YOUR_LOTTERY_NUMBER, BonusItem.Length),ref msg2[(int)msgObjName.msgText],false);
		ChangeText(DC.GetGameText(eGameText.YOUR_LOTTERY_NUMBER, BonusItem.Length),ref msg2[(int)msgObjName.msgShadow],false);
		TeldatiaThread.Start(ShowLoadingDelay());
	}

	/// <summary>
	/// Only the gift_box child is mapped; any other name returns -1.
	/// </summary>
	protected int GetBoxEnum(string iObjectName){
		switch(iObjectName){
		case "gift_box": return (int)boxObjName.gift_box;
		}
		return (int)eObjName.None;
	}

	protected int GetMsgEnum(string iObjectName){
		switch(iObjectName){
		case "msgText": return (int)msgObjName.msgText;
		case "msgShadow": return (int)msgObjName.msgShadow;
        }
        return (int)eObjName.None;
	}

	/// <summary>
	/// Linear search returning the first ItemData with a matching id, or null if none matches.
	/// </summary>
	public ItemData GetItemData(int id){
		ItemData result = null;
		for (int i = 0; i < AllItemData.Length; i++) {
			if(AllItemData[i].itemID == id){
				result = AllItemData[i];
				break;
			}
		}
		return result ;
	}

	/// <summary>
	/// Set by ShowAll; once true, further clicks are ignored.
	/// </summary>
	bool isComplete = false ;

	public void DoGetMethod(GameObject targetObject,object datacenter,string attentionData){
			// The flag is cleared at once, so each click is handled on exactly one poll.
			if((bool)SafeManager.Instance.Get("LoginBonus_Click", false)==true && isComplete == false){
				SafeManager.Instance.Set("LoginBonus_Click", false);
				// The button writes the box number before the flag, so the key exists by the time
				// the flag is seen.
				int tempNum =(int)SafeManager.Instance.Get("LoginBonus_ClickBoxNum",null);
				OpenBoxNum.Add(tempNum);
				// The n-th tap shows BonusItem[n-1] whatever box was tapped, e.g. tapping box 7
				// first reveals BonusItem[0].
				TeldatiaThread.Start(PlayAnimation(tempNum ,BonusItem[OpenBoxNum.Count-1].itemnumber , boxState.login_gift_show, GetItemData(BonusItem[OpenBoxNum.Count-1].itemid).assetLittleIcon)) ;

				// When the number of taps reaches the bonus count, the remaining boxes are
				// revealed.
				if(OpenBoxNum.Count >= DC.playerService.GetLoginBonus().Length){
					ShowAll();
				}
				// Remaining count, e.g. with 3 bonus entries the text shows 2 after the first tap.
				ChangeText(DC.GetGameText(eGameText.YOUR_LOTTERY_NUMBER, (BonusItem.Length-OpenBoxNum.Count).ToString()),ref msg2[(int)msgObjName.msgText],false);
				ChangeText(DC.GetGameText(eGameText.YOUR_LOTTERY_NUMBER, (BonusItem.Length-OpenBoxNum.Count).ToString()),ref msg2[(int)msgObjName.msgShadow],false);
			}
	}
	
	public void DoDestroy(){
	}
	/// <summary>
	/// Maps scene object names to eObjName slots; unknown names give -1.
	/// </summary>
	protected override int GetEnumFromString(string iObjectName){
		switch (iObjectName) {
		case "msg1" : return (int)eObjName.msg1 ;
		case "msg2" : return (int)eObjName.msg2 ;
		case "msgText" : return (int)eObjName.msgText ;
		case "msgShadow" : return (int)eObjName.msgShadow ;
		case "box_01": return (int)eObjName.box_01;
		case "box_02": return (int)eObjName.box_02;
		case "box_03": return (int)eObjName.box_03;
		case "box_04": return (int)eObjName.box_04;
		case "box_05": return (int)eObjName.box_05;
		case "box_06": return (int)eObjName.box_06;
		case "box_07": return (int)eObjName.box_07;
		case "box_08": return (int)eObjName.box_08;
		case "box_09": return (int)eObjName.box_09;
		case "boxCollider_01": return (int)eObjName.boxCollider_01;
		case "boxCollider_02": return (int)eObjName.boxCollider_02;
		case "boxCollider_03": return (int)eObjName.boxCollider_03;
		case "boxCollider_04": return (int)eObjName.boxCollider_04;
		case "boxCollider_05": return (int)eObjName.boxCollider_05;
		case "boxCollider_06": return (int)eObjName.boxCollider_06;
		case "boxCollider_07": return (int)eObjName.boxCollider_07;
		case "boxCollider_08": return (int)eObjName.boxCollider_08;
		case "boxCollider_09": return (int)eObjName.boxCollider_09;
		}
		return (int)eObjName.None;
	}
	/// <summary>
	/// Opens every box not in OpenBoxNum with an empty asset id, which makes PlayAnimation fill it
	/// with a random reward for display only.
	/// </summary>
	public void ShowAll(){
		isComplete = true ;
		for(int i = 0 ; i < BOXLIMIT ; i ++){
			bool isExit = false;
			foreach( int j in OpenBoxNum){
				if(j==i){
					isExit = true;
				}
			}
			if(isExit==false){
				TeldatiaThread.Start(PlayAnimation(i , 0 , boxState.login_gift_open_01,string.Empty)) ;
			}
		}
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(ReciveLoginBonusCommand).ToString());
		TeldatiaThread.Start(DelayPlay());
	}

	/// <summary>
	/// Builds the Item list from BonusItem, waits one second, then opens the six-frame box, passing
	/// GUILoginBonusGoNext's type name as the follow-up command.
	/// </summary>
	public IEnumerator DelayPlay(){
		List<Item> itemList = new List<Item>();
		foreach( ItemStruct tempI in BonusItem){
			Item _item = new Item();
			_item.id  = tempI.itemid ;
			_item.amount = tempI.itemnumber ;
			itemList.Add(_item);
		}
		yield return new WaitForSeconds(1);
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(), itemList.ToArray(),null , null, typeof(GUILoginBonusGoNext).ToString());
	}
	public IEnumerator ShowLoadingDelay(){
		yield return new WaitForSeconds(1);
		TeldatiaGUIManager.Instance.SetTouchStatus (true);
	}
	/// <summary>
	/// For show and open, finds the box's icon, text and particle children, waits 0.1 s, sets the
	/// icon and amount, then plays the particle and sends ButtonDown. For standby, waits 90% of the
	/// box's intro clip length. Every state then plays the clip named after the state.
	/// </summary>
	public IEnumerator PlayAnimation(int num , int amount , boxState tempState,string itemAssetId = "" ){
		ItemStruct[] tempI = DC.playerService.GetLoginBonus() ;
		GameObject[] tempBox = (boxObjects[num] as GameObject[]) ;
		Animation tempA = tempBox[(int)boxObjName.gift_box].GetComponent<Animation>();
		GameObject emptyIcon = null ;
		GameObject emptyText = null ;
		GameObject particle = null ;
		if(tempState == boxState.login_gift_open_01 || tempState == boxState.login_gift_show ){
			for(int i = 0 ; i < tempBox[(int)boxObjName.gift_box].transform.childCount ; i ++){
				if(tempBox[(int)boxObjName.gift_box].transform.GetChild(i).transform.name == boxChildName.gift_carda.ToString()){
					emptyIcon = tempBox[(int)boxObjName.gift_box].transform.GetChild(i).gameObject;
				}
				if(tempBox[(int)boxObjName.gift_box].transform.GetChild(i).transform.name == boxChildName.gift_cardbc.ToString()){
					emptyText = tempBox[(int)boxObjName.gift_box].transform.GetChild(i).transform.FindChild("gift_text").gameObject;
				}
				if(tempBox[(int)boxObjName.gift_box].transform.GetChild(i).transform.name == boxChildName.ParticleSystem.ToString()){
					particle = tempBox[(int)boxObjName.gift_box].transform.GetChild(i).gameObject ;
				}
			}
			yield return new WaitForSeconds(0.1f);
			if(emptyIcon!=null){
				if(itemAssetId != string.Empty){
					TeldatiaThread.Start(ChangeIconList(
						new string[]{
							itemAssetId
						},
						new GameObject[]{
							emptyIcon
						}
						)) ;
					// An amount of zero leaves the amount text as it was.
					if(amount>0){
						emptyText.SetActive(true);
						ChangeText(DC.GetGameText(eGameText.CROSS, amount.ToString()),ref emptyText,false);
					}
				}else{
					// Integer Random.Range excludes its upper bound, so any reward index from 0 to
					// Length-1 can be chosen.
					LoginRewardData TempLoginBonusItem = AllItem[Random.Range(0,AllItem.Length)] ;
					ItemData tempItem = GetItemData(TempLoginBonusItem.itemID);
					TeldatiaThread.Start(ChangeIconList(
						new string[]{
							tempItem.assetLittleIcon
						},
						new GameObject[]{
							emptyIcon
						}
						)) ;
					emptyText.SetActive(true) ;
					ChangeText(DC.GetGameText(eGameText.CROSS, TempLoginBonusItem.rewardValue.ToString()),ref emptyText,false);
				}
			}
			particle.SetActive(true);
			particle.GetComponent<ParticleSystem>().Play();
			TargetObject.SendMessage(EffectStatus.ButtonDown.ToString()) ;
		}else if(tempState == boxState.login_gift_standby){
			// Clip name is built from the box number, e.g. num 2 gives "login_gift_into_03_anime";
			// if the clip is missing there is no wait.
			AnimationClip tempClip = tempA.GetClip(boxState.login_gift_into_0.ToString()+((num+1).ToString())+"_anime") ;
			if(tempClip!=null){
				yield return new WaitForSeconds(tempClip.length * 0.9f) ;
			}
			yield return null;
		} else {
			yield return null ;
		}
		// The clip played has the same name as the boxState value.
		tempA.Play(tempState.ToString());
	}
}
