/*
 * Holds shared string constants: an empty tag and the battle scene name.
 */
using UnityEngine;


public class Tags
{
    public const string Empty = "";
    public const string BattleScene = "BattleScene";
}
