// Advneture Hell Data Constant
public static class Evnenia_Data_Constant {
	/// <summary>
	/// Byte constants; OfNotCrossSymbol and OfCrossSymbol form a 0 and 1 pair.
	/// </summary>
	public const byte UnitOfCount = 1;
	public const byte SpecialPropertyGain = 1;
	public const byte OfNotCrossSymbol = 0;
	public const byte OfCrossSymbol = 1;

	public const int listLimit = 10;						//預設列表數量
	public const int allserverlistLimit = 6;
	public const int iconLimit = 15;						//同字數限制
	public const int stroySectionLimit = 8;					//story section prefab limit
	public const int stroyChapterLimit = 4;					//story chapter prefab limit
	/// <summary>
	/// Named -1 and 0 values for comparisons against unset or empty counts.
	/// </summary>
	public const int nullLimit = -1;						//null value
	public const int zeroLimit = 0;
	/// <summary>
	/// Separator characters for splitting and wrapping text: a comma, '#' and '@'.
	/// </summary>
	public const char split = ',';
	public const char lineWrap = '#';
	public const char ViplineWrap = '@';
	public const int Extend_Bag_Length = 5;					//背包要擴充幾格
	public const int ItemLimit = 5;							//預設道具數量
	public const int FriendLimit = 4;						//預設好友數量
	public const int FuMoBossLimit = 4;						//伏魔王BOSS數量
	public const int FuMoBonusLimit = 4;					//伏魔王獎勵數量
	/// <summary>
	/// The four MIN and MAX pairs tile 1000 to 4999 in blocks of 1000 with no gap or overlap, so an
	/// ID inside one inclusive range cannot fall inside another.
	/// </summary>
	public const int FuMoDeadlineIDMIN = 1000;				//伏魔王deadlineIDMIN
	public const int FuMoDeadlineIDMAX = 1999;				//伏魔王deadlineIDMAX
	public const int WuYingDeadlineIDMIN = 2000;			//勢力戰deadlineIDMIN
	public const int WuYingDeadlineIDMAX = 2999;			//勢力戰deadlineIDMAX
	public const int FuYingDeadlineIDMIN = 3000;			//福營戰deadlineIDMIN
	public const int FuYingDeadlineIDMAX = 3999;			//福營戰deadlineIDMAX
	public const int EatChickenDeadlineIDMIN = 4000;			//吃雞活動deadlineIDMIN
	public const int EatChickenDeadlineIDMAX = 4999;			//吃雞活動deadlineIDMAX
	public const string NumMultiplication = "x";			//X
	public const int MailLimit = 4;							//郵件最大數量
	public const int Sell_Equip_And_SoulCard_Limit = 15;	//出賣的裝備上限
	/// <summary>
	/// Declared as a float so percentage comparisons avoid integer truncation.
	/// </summary>
	public const float Finish = 100f;						//完成值為100%
	/// <summary>
	/// Base numbers per object kind, in ascending order: equip 200000, item 500000, formation
	/// 600000, soul card 800000.
	/// </summary>
	public const int SoulCardNum = 800000;					//魂卡物件靜態編號
	public const int EquipNum = 200000;						//裝備物件靜態編號
	public const int FormationNum = 600000;					//陣法物件靜態編號
	public const int ItemNum = 500000;						//道具物件靜態編號
	public const int isTwoCount = 10;						//對換數量為10
	

	public const string item_065_icon = "item_065_icon";		//微笑貓水晶圖案名稱
	public const string item_066_icon = "item_066_icon";		//哭臉貓水晶圖案名稱
	public const string item_067_icon = "item_067_icon";		//怒臉貓水晶圖案名稱
	public const string se_ui_expup = "se_ui_expup";			//team升等SE

	public const string wuYing_Homepage_scene = "arena_stage_root";	//3D prefab name
	public const string fbIcon = "friend_icon_fb";					//fb icon image

	public const string BattleArrayTutorialURL = "http://www.google.com.tw";		//TutorialURL
	public const string StrengthenEquipTutorialURL = "http://www.google.com.tw";	//TutorialURL
	public const string SkillTutorialURL = "http://www.google.com.tw";				//TutorialURL
	public const string DrawCardTutorialURL = "http://www.gamebase.com.tw";			//TutorialURL
	public const string EquipSoulCardTutorialURL = "http://www.gamebase.com.tw";	//TutorialURL
	public const string ComboPreviewTutorialURL = "http://www.gamebase.com.tw";		//TutorialURL

	public const int CAT_RED_TIME = 30;
	
	/// <summary>
	/// Each ITEMID constant sits a small offset above ItemNum, from 500001 to 500028; values inside
	/// that range that are not listed here have no name.
	/// </summary>
	public const int ITEMID_MONEY = 500001;							//金錢
	public const int ITEMID_ECOIN = 500002;							//鑽石
	public const int ITEMID_SOULSTONE = 500003;						//魂石
	public const int ITEMID_ENERGY = 500004;						//體力
	public const int ITEMID_SPIRITPOWER = 500005;					//精神力
	public const int ITEMID_ACTIVEBOOL = 500006;					//活力點數
	public const int ITEMID_PRESTIGE = 500008;						//聲望
	public const int ITEMID_WUYING = 500009;						//勢力值
	public const int ITEMID_SOULCARD_FRAGMENT = 500024;				//魂卡碎片
	public const int ITEMID_EQUIP_FRAGMENT = 500025;				//裝備碎片
	public const int ITEMID_FREE_REFRESH_SPECIAL_STORE = 500026;	//免費刷新次數
	public const int ITEMID_FORMATION_STUDY_ITEM = 500028;			//陣法學習證明
}
