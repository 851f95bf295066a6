/// <summary>
/// Contract for a seedable battle run: fight, report damage and opponent blood, return the winner,
/// and reset.
/// </summary>
public interface IFightingProcess {
    Team Battle();//双人战斗
    int getHarm();
    int getOppoenetNowBloodForFumo();
    float getOppoenetBloodProportion();
    Team getWinTeam();//返回赢的team
    void reset(bool isResetBloodAndEnergy);//重置战斗
    void setRandom(int seed);
}
