/*
 * Converts between Unity Color values and six-character uppercase hex strings in RRGGBB order,
 * with no '#' and no alpha. RGBToHex scales each channel to 0..255 and rounds it. It then turns
 * the high and low nibble into digits through GetHex. HexToRGB does the reverse: it maps each
 * character through HexToInt, rebuilds each byte and divides it by 255. It always sets alpha to 1.
 */
using UnityEngine;

public class ColorConvert
{
    //----------------------------------------------------------------
    /// <summary>
    /// DecがHexの何桁か（一桁は0-15だから０－９、ＡーＦで表現可能)
    /// numに入っている数字は0から15の間の数字。（num%0-15）
    /// </summary> 
    //----------------------------------------------------------------
    static string GetHex(int num)
    {
        // The digit string is indexed directly, so num must be 0..15; any other value throws
        // IndexOutOfRangeException.
        string text = string.Empty + "0123456789ABCDEF"[num];
        return text;
    }


    //----------------------------------------------------------------
    /// <summary>
    /// 単純に要素を数値に変換している関数。
    /// Hexの文字列を数値化
    /// </summary> 
    //----------------------------------------------------------------
    static int HexToInt(char hexChar)
    {
        // Only the characters 0-9 and uppercase A-F are matched; lowercase letters and any other
        // character fall through to -1.
        switch (hexChar)
        {
            case '0': return 0;
            case '1': return 1;
            case '2': return 2;
            case '3': return 3;
            case '4': return 4;
            case '5': return 5;
            case '6': return 6;
            case '7': return 7;
            case '8': return 8;
            case '9': return 9;
            case 'A': return 10;
            case 'B': return 11;
            case 'C': return 12;
            case 'D': return 13;
            case 'E': return 14;
            case 'F': return 15;
        }
        return -1;
    }


    //----------------------------------------------------------------
    /// <summary>
    /// colorをstringに変換
    /// </summary> 
    //----------------------------------------------------------------
    public static string RGBToHex(Color color)
    {
        float red = color.r * 255;
        float green = color.g * 255;
        float blue = color.b * 255;

        // Both digits come from the same rounded value. Each channel must be 0..1, or the index
        // goes out of range. For example, r = 1 gives 255, which is 15 and 15, so "FF".
        string r0 = GetHex(Mathf.RoundToInt(red) / 16);
        string r1 = GetHex(Mathf.RoundToInt(red) % 16);

        string g0 = GetHex(Mathf.RoundToInt(green) / 16);
        string g1 = GetHex(Mathf.RoundToInt(green) % 16);

        string b0 = GetHex(Mathf.RoundToInt(blue) / 16);
        string b1 = GetHex(Mathf.RoundToInt(blue) % 16);

        // Example: Color(1, 0.5, 0) gives 255, 128 (127.5 rounds to the even 128) and 0, so the
        // result is "FF8000".
        string sHex = (r0 + r1) + (g0 + g1) + (b0 + b1);

        return sHex;
    }

    //----------------------------------------------------------------
    /// <summary>
    ///　文字列をcolorに返す
    /// </summary> 
    //----------------------------------------------------------------
    public static Color HexToRGB(string color)
    {
        // Index 0 is the high red digit and index 1 the low one, so the string must have at least
        // six characters and must not start with '#'. For "FF8000", red is (15 + 15*16)/255 = 1
        // and green is (0 + 8*16)/255 = 128/255.
        float red = ((HexToInt(color[1])) + (HexToInt(color[0])) * 16.0f) / 255.0f;
        float green = ((HexToInt(color[3])) + (HexToInt(color[2])) * 16.0f) / 255.0f;
        float blue = ((HexToInt(color[5])) + (HexToInt(color[4])) * 16.0f) / 255.0f;

        // new Color() starts with every channel at zero; alpha is set to 1 so the result is
        // opaque.
        Color col = new Color();
        col.r = red;
        col.g = green;
        col.b = blue;
        col.a = 1; //Alpha

        return col;
    }






}
