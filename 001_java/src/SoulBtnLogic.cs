/*
 * Forwards soul card screen buttons to GUISoulModule. CustomLogic switches on m_target, parses
 * m_message into the argument that target needs (an ePart number, a pack, card or combo skill id,
 * or an eGameText value), and calls the matching module method. FindSoulModule returns the
 * registered module, or creates it through GUICommandModule when it is absent.
 */
#pragma warning disable 219

using UnityEngine;
using System;

public class SoulBtnLogic : ButtonCustomLogic
{
    public enum Target
    {
        None,
        SelectPartnerTab,
        SelectSoulTab,
        SelectSoulSlidelTab,
        ChangeSoulBtn,
        ChangeComboSkillBtn,
        SellSoulBtn,
        ChangeSoulBackToRoleSoulCardBtn,
        RoleSoulCardToReviewSoulCardBtn,
        ChangeSoulListToReviewSoulCardItem,
        SellSoulListToReviewSoulCardItem,
        IsLockAbilityBtn,
        ActivateBtn,
        WakeBtn,
    }

	public Target m_target 
	{
		get; set;
	}

	public string m_message 
	{
		get; set;
	}


	/// <summary>
	/// m_message must hold a valid integer for the parsing cases, or int.Parse throws. For example,
	/// "3" becomes ePart value 3 or pack id 3.
	/// </summary>
	public override void CustomLogic( params object[] iArgs )
	{
		switch(m_target)
		{
		case Target.SelectPartnerTab:
			ePart p = (ePart)(int.Parse(m_message));
			FindSoulModule().SelectParnterTab(p);
			break;
			
		case Target.SelectSoulTab:
			ePart ePartForSelect = (ePart)(int.Parse(m_message));
			FindSoulModule().SelectSoulTab(ePartForSelect);
			break;

		case Target.SelectSoulSlidelTab:
			ePart ePartForSelect1 = (ePart)(int.Parse(m_message));
			FindSoulModule().SelectSoulSlidelTab(ePartForSelect1);
			break;
			
		case Target.ChangeSoulBtn:
			int tempPackId = int.Parse(m_message);
			FindSoulModule().ChangeSoulCard(tempPackId);
			break;

		case Target.ChangeComboSkillBtn:
			int selectComboSkillID = int.Parse(m_message);
			FindSoulModule().ChangeComboSkill(selectComboSkillID);
			break;
			
		case Target.SellSoulBtn:
			int tempPackId1 = int.Parse(m_message);
			FindSoulModule().SellSoulCard(tempPackId1);
			break;
			
			
		case Target.ChangeSoulBackToRoleSoulCardBtn:
			FindSoulModule().ChangeSoulBackToSelectParnterTab();
			break;
			
		case Target.RoleSoulCardToReviewSoulCardBtn:
			// Uses the pack id of the slide shown now, not m_message.
			int tempPackId2 = FindSoulModule().GetNowSoulSlide().pack_id;
			FindSoulModule().SetReviewSoulCard(tempPackId2);
			break;
			
		case Target.ChangeSoulListToReviewSoulCardItem:
			int tempSoulCardID = int.Parse(m_message);
			FindSoulModule().SetReviewSoulCard(tempSoulCardID);
			break;
			
		case Target.SellSoulListToReviewSoulCardItem:
			int resTultid = int.Parse(m_message);
			FindSoulModule().SetReviewSoulCard(resTultid);
			break;

		case Target.IsLockAbilityBtn:
			// Enum.Parse accepts either an eGameText member name or a numeric string, and the int
			// cast gives back the same enum value.
			eGameText IsLockAbility = (eGameText)(int)System.Enum.Parse(typeof(eGameText), m_message);

			FindSoulModule().SetLockAbility(IsLockAbility);
			break;
			
		case Target.ActivateBtn:
			FindSoulModule().ActivateSoulCard();
			break;
			
		case Target.WakeBtn:
			FindSoulModule().WadeSoulCard();
			break;
			
		default:
			TeldatiaDebug.Log(typeof(SoulBtnLogic).ToString() +" of the "+ gameObject.name +" has not target.");
			break;
		}
	}


	/// <summary>
	/// Looks up GUISoulModule first. Only when it is missing does it find GUICommandModule, adding
	/// that module if needed, and then add the soul module through it.
	/// </summary>
	private GUISoulModule FindSoulModule()
	{
		GUISoulModule aMdle = TeldatiaModuleManager.Instance.FindModule<GUISoulModule>() as GUISoulModule;		

		if(aMdle == null)
		{
			var cmdMdle = TeldatiaModuleManager.Instance.FindModule<GUICommandModule>() as GUICommandModule;

			if(cmdMdle == null)
			{
				cmdMdle = TeldatiaModuleManager.Instance.AddModule<GUICommandModule>();
			}

			aMdle = cmdMdle.AddUIModule<GUISoulModule>() as GUISoulModule;
		}
		
		return aMdle;
	}
}
