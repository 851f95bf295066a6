/// <summary>
/// Toast notes shown through GameMessage.SHOW_UI_TOAST; the message carries the note, then its
/// values (for TIANMING_NO_ENERGY the energy the section costs and the energy the player has) and
/// the sender's name.
/// </summary>
public enum eMemo
{
	TIANMING_NO_ENERGY = 0,
}
