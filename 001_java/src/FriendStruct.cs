using System;

/// <summary>
/// <p>Struct that defines a Friend</p>
/// </summary>
public class FriendStruct
{
       /// <summary>
       /// the ID of this player
       /// </summary>
       public int playerID;

       /// <summary>
       /// the name of this player
       /// </summary>
       public string playerName;

       /// <summary>
       /// the partner ID selected
       /// </summary>
       public int partnerID;

       /// <summary>
       /// Level of this player
       /// </summary>
       public int lv;

       /// <summary>
       /// the date when this player has logged
       /// </summary>
       public long lastLoginTime;

       /// <summary>
       /// Score indicates that player is currently active
       /// </summary>
       public byte activeScore;

       /// <summary>
       /// Default constructor 
       /// </summary>
       public FriendStruct()
       {
       }

       /// <summary>
       /// Gets a string containing how many days ago player has connected to game.
       /// </summary>
       /// <returns>A formatted string containing this player's last login time</returns>
       public string GetLastLoginTime()
       {
              IDataForLogic dataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;

              TimeSpan diffDate = dataModule.GetDateDistance(this.lastLoginTime);
              string timeStatus = string.Empty;
              // The int casts truncate, so 1.9 days shows as 1 day, and any gap under a full day
              // falls through to the hour check.
              if ((int)diffDate.TotalDays != 0)
              {
                     timeStatus = dataModule.GetGameText(eGameText.DAYS_AGO, (int)diffDate.TotalDays);
              }
              else if ((int)diffDate.TotalHours != 0)
              {
                     // TotalDays is under 1 here, so Hours equals the truncated TotalHours; 5h 40m
                     // gives 5.
                     timeStatus = dataModule.GetGameText(eGameText.HOURS_AGO, diffDate.Hours);
              }
              else if ((int)diffDate.TotalMinutes > 10)
              {
                     // Only gaps of more than 10 minutes are shown as minutes; 10 minutes or fewer
                     // count as just now.
                     timeStatus = dataModule.GetGameText(eGameText.MIN_AGO, (int)diffDate.TotalMinutes);
              }
              else
              {
                     // Reached only when the gap is under an hour, so Hours is 0 here.
                     timeStatus = dataModule.GetGameText(eGameText.JUST_NOW, diffDate.Hours);
              }
              return timeStatus;
       }
}
