/* change equip */
public class ChangeEquipPacket : GamePacket
{
		/// <summary>
		/// Partner pack ID first, then the byte type and part, then the original and target pack
		/// IDs.
		/// </summary>
		public int packpartner_id;
		public byte type;
		public byte part;
		public int original_packid;
    	public int target_packid;
}
