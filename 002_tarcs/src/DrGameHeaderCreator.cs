/// <summary>
/// Sets a header's size field to the packet's Write-direction size from PacketUtility, then returns
/// the same header.
/// </summary>
internal class DrGameHeaderCreator : IHeaderCreater<PacketHeader>
{

	public DrGameHeaderCreator() { }

	public PacketHeader InitializeHeader (PacketHeader iHeader)
	{
		var tSize = PacketUtility.GetPacketSize(iHeader , iHeader.GetType(), NetIOStatus.eIOStatus.Write, false);
		iHeader.size = tSize;
		return iHeader;
	}
}
