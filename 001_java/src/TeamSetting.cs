/*
 * 戰鬥小隊設定
 */
using UnityEngine;

/// <summary>
/// Plain holder for a mode number and player and opponent counts. All three default to zero.
/// </summary>
public class TeamSetting {

    public int mode = 0;
    public int playerCount = 0;
    public int opponentCount = 0;
}
