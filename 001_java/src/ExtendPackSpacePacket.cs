/* 延展空間 */

public class ExtendPackSpacePacket : GamePacket
{
	/* pack id */
	public short packIndex;
}
