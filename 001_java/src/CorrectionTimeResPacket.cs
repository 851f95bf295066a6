public class CorrectionTimeResPacket : GamePacket
{
	/// <summary>
	/// Server clock as a 64-bit value, used to correct local time.
	/// </summary>
	public long serverTime;
}
