/* 延展空間 */

public class ExtendPackSpaceResPacket : GamePacket
{
	/* status code */
	public byte error_code;
}
