/// <summary>
/// A packet carrying one byte that identifies a connection recovery request.
/// </summary>
public class RecoveryConnectionPacket : GamePacket
{	
	//请求唯一标识	
	public byte recoveryID;
	
}
