/// <summary>
/// [武影亂舞] challenge state [server -> client]: pushed at login (flag 128) and sent after a
/// challenge, revenge or state request.
/// </summary>
public class WuYingStatePacket : GamePacket
{
    public byte challengeAmount;            //剩餘挑戰次數
    public short addedChallngeCost;         //增加挑戰次數的花費
    public short coolDownCost;              //冷卻的花費
    public byte freeRevengeAmount;          //免費復仇次數
    public long nextChallngeTime;           //下次可挑戰時間
    public int costeCoin;                   //此次花費的元寶
}
