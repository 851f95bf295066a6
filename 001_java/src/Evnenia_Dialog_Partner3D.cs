/*
 * Shows the new-partner dialog. DoStart reads the partner ID stored under "NewAddPartnerID", looks
 * up the partner's name, sets the confirm and message texts, then loads the partner's 3D model and
 * instantiates it under the champion_root child of the 3D layer. Clicking confirm removes the
 * stored ID and switches to the "TInfo1" view.
 */
using UnityEngine;
using System.Collections.Generic;

public class Evnenia_Dialog_Partner3D : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        L_NewChampion_2DUI = 0,
        NewPartnerText = 1,
        yesBtn =2,
        yesBtnText = 3,
        yesBtnShadow = 4, 
        Partner_camera = 5,
        L_NewChampion_3D = 6,
        MAX = 7
    }

    public GameObject[] ObjectList ;
    private static Dictionary<string, int> GetEnumFromStringCache;

    private Animator m_Partner_Show_Animator;
    
	GameObject champion_root;
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "L_NewChampion_2DUI": return (int)eObjName.L_NewChampion_2DUI;
            // Several child names differ from the enum names: "contentText", "btnTitle",
            // "btnTitleShadow" and "fumo_info_camera" map to other members.
            case "contentText": return (int)eObjName.NewPartnerText;
			case "yesBtn": return (int)eObjName.yesBtn;
            case "btnTitle": return (int)eObjName.yesBtnText;
            case "btnTitleShadow": return (int)eObjName.yesBtnShadow;
            case "fumo_info_camera": return (int)eObjName.Partner_camera;
            case "L_NewChampion_3D": return (int)eObjName.L_NewChampion_3D;
            default: return (int)eObjName.None;
        }
    }
	
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        this.SetUpData(datacenter, attentionData, targetObject);

        // The array is reallocated on each start, so every DoStart rebinds the children from
        // scratch.
        ObjectList = new GameObject[(int)eObjName.MAX];
        this.FindGameObject(ref ObjectList, targetObject);
		
		//get new partner id.
		int _newID = (int)SafeManager.Instance.Get("NewAddPartnerID");
		PartnerData _partner = DC.GetPartnerData(_newID);

        string  newuid =  this.ReverIDtoAssetID(_newID);
        
		string partnerName = _partner.name;
		
		//set text for ui button
		this.setBtnText();
		
		this.setPartnerText(partnerName);
        
        // create model information .
        this.Create3DPartner(newuid);
    }
    
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    public void DoDestroy()
    {}
    
    private void setBtnText(){
		//set btn for show ok text.
        ChangeText(DC.GetGameText(eGameText.CONFIRM), ref ObjectList[(int)eObjName.yesBtnText]);
        ChangeText(DC.GetGameText(eGameText.CONFIRM), ref ObjectList[(int)eObjName.yesBtnShadow]);
        EventHandlerBtnLogic _elogic = ObjectList[(int)eObjName.yesBtn].AddComponent<EventHandlerBtnLogic>();
        // The handler takes an int argument but closes the view whatever its value.
        _elogic.OnClickHandler = OnClosePartnerView;
    }
    public void OnClosePartnerView(int value)
    {
        // The stored ID is removed before the view changes.
        SafeManager.Instance.Remove("NewAddPartnerID"); //config target id .
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Global", "V_Global__TInfo1");
    }
    
    private void setPartnerText(string _partnerName ){
		string message = DC.GetGameText(eGameText.NEW_PARTNER_ADD,_partnerName);
		ChangeText(message,ref ObjectList[(int)eObjName.NewPartnerText]);
    }
    
    /// <summary>
    /// Maps partner IDs 100002 to 100007 to model asset names. Any other ID returns null.
    /// </summary>
    public string ReverIDtoAssetID(int _partnerID){

        string _assetID = null;
        switch (_partnerID)
        {
            case 100002:
                _assetID = "champion_hero_02";
                break;
            case 100003:
                _assetID = "champion_hero_03";
                break;
            case 100004:
                _assetID = "champion_hero_04";
                break;
            case 100005:
                _assetID = "champion_hero_05";
                break;
            case 100006:
                _assetID = "champion_hero_06";
                break;
            case 100007:
                _assetID = "champion_hero_07";
                break;        
        }

        return _assetID;
    }
	
	public void Create3DPartner(string iAssetID){

        // champion_root is looked up by name under the 3D layer and becomes the model's parent.
        champion_root = ObjectList[(int)eObjName.L_NewChampion_3D].transform.FindChild("champion_root").gameObject; 
		System.Action CB = delegate()
         {
			//display partner role.
			InstantiateWithParent(iAssetID, champion_root.transform, false);
		};
         // Instantiation is placed in the callback so it runs only after LoadMany has loaded the
         // asset.
         LoadMany(CB, new string[]{ iAssetID });
	}
}
