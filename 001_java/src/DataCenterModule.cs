/// <summary>
/// The data center's message codes under the names Evnenia_RoleSkill_Training uses. The data
/// center is DataModule; its DC.OnMessageHandle passes on the codes RoleResponseModule sends, and the
/// payloads the screen reads match PARTNER_GIFT (partner at 2, amount at 4) and PARTNER_EXPGIFT
/// (partner at 0, amount at 2).
/// </summary>
public static class DataCenterModule
{
	public enum CommandID
	{
		// Sent by the training screen to its own name when it closes.
		RoleQuestInfo = 0,
	}

	public enum MessageCodeConstant
	{
		PartnerGiftMessage = (int)GAME_LOGIC_MESSAGE.PARTNER_GIFT,
		PartnerTrainMessage = (int)GAME_LOGIC_MESSAGE.PARTNER_EXPGIFT,
	}
}
