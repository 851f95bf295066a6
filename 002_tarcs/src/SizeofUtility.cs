/*
 * Maps a value to its wire size in bytes by type name. Value types use their runtime type name,
 * while other objects such as a Type use ToString, so typeof(int) gives 4 just as a boxed int
 * does. Any other name, such as Single, Double or an enum type, logs an error and yields 0.
 */
using UnityEngine;
using System;


/// <summary>
/// 雙向 IO 獲取實際大小，若有變數大小，則實際 size 以實例化後的大小為主，而非宣告的初始化
/// </summary>
public class SizeofUtility
{
    // 獲取某變數得大小
    public static int SizeOf(object iObject)
    {
        string type = (iObject.GetType().IsValueType) ? iObject.GetType().ToString() : iObject.ToString();
        switch(type)
        {
            case "System.Boolean":
                return 1;
            case "System.Byte":
                return 1;
            case "System.SByte":
                return 1;
            case "System.Int16":
                return 2;
            case "System.Int32":
                return 4;
            case "System.Int64":
                return 8;
            default:
                TeldatiaDebug.LogError("Type Not Define :" + type);
                break;
        }
        return 0;
	}
}
