//召喚師
public enum eSummonerLevel
{
    /// <summary>
    /// Null is -1 so that no summoner sits below Green, which is 0.
    /// </summary>
    Null = -1,
    Green = 0,      //綠色(低)
    Purple = 1,     //紫色(中)
    Gold = 2,       //金色(高)
}
