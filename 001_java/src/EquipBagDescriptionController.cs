/*
 * Fills one row of the equipment bag in one of two states. SetPackID shows an item or an empty
 * slot (-1), and SetLock shows a locked slot with its unlock price and buy button. Each method
 * hides the other state's controls, so the same row can switch between states.
 */
using UnityEngine;

public class EquipBagDescriptionController : MonoBehaviour {

	private int Pack_Id = -1;
	public int PACK_ID
	{
		get{ return Pack_Id;}
	}
	
	public GameObject L_EquipmentPack_Conditions;
	public TeldatiaUIText conditionsValue;
	public TeldatiaAdhesives L_EquipmentPack_MainValue;
	public TeldatiaAdhesives L_EquipmentPack_SpecialDescription;
	public GameObject buyButton;
	public GameObject selectToSellButton;
	public bool HasCheck = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The id is passed as text to both description widgets, and the conditions and buy controls
	/// are always hidden, so a formerly locked row shows as normal.
	/// </summary>
	public void SetPackID(int pack_id)
	{
		Pack_Id = pack_id;
		if(L_EquipmentPack_MainValue != null)
		{
			L_EquipmentPack_MainValue.attentionData = Pack_Id.ToString();
		}
		if(L_EquipmentPack_SpecialDescription != null)
		{
			L_EquipmentPack_SpecialDescription.attentionData = Pack_Id.ToString();
		}
		if(selectToSellButton!= null)
		{
			// The sell checkbox appears only in sell mode ("Bag_Sell_Flag" present), when HasCheck
			// is set and for a real item; it is unticked so a reused row drops an earlier
			// selection.
			if(HasCheck == true && SafeManager.Instance.ContainsKey("Bag_Sell_Flag") && Pack_Id != -1)
			{
				selectToSellButton.SetActive(true);
				CheckSellEquipBtnLogic tempCheck = selectToSellButton.GetComponent<CheckSellEquipBtnLogic>();
				tempCheck.CHECK = false;
			}
			else
			{
				selectToSellButton.SetActive(false);
			}
			// An empty row cannot expand, so its expand logic is switched off; a real item's is switched on.
			if(pack_id == -1)
			{
				GetComponent<FreeViewBaseForEquip>().enabled = false;
			}
			else
			{
				GetComponent<FreeViewBaseForEquip>().enabled = true;
			}
		}
		if(L_EquipmentPack_Conditions != null)
		{
			L_EquipmentPack_Conditions.SetActive(false);
		}
		if(buyButton != null)
		{
			buyButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the unlock cost, hands the slot index to the buy button, hides the sell checkbox and
	/// stops the row from expanding.
	/// </summary>
	public void SetLock(int unlockMoney , short index)
	{
		if(L_EquipmentPack_Conditions != null)
		{
			L_EquipmentPack_Conditions.SetActive(true);
			if(conditionsValue != null)
			{
				conditionsValue.textMember[0].attentionData = unlockMoney.ToString();
			}
		}
		if(buyButton != null)
		{
			buyButton.SetActive(true);
			buyButton.GetComponent<BuyEquipBagBtnLogic>().bag_index = index;
		}
		if(selectToSellButton!= null)
		{
			selectToSellButton.SetActive(false);
		}
		
		GetComponent<FreeViewBaseForEquip>().enabled = false;
	}
	
	/// <summary>
	/// Reads the sell checkbox state; selectToSellButton must be assigned or this throws.
	/// </summary>
	public bool IsCheckSelled()
	{
		return (selectToSellButton.GetComponent<CheckSellEquipBtnLogic>().CHECK);
	}
}
