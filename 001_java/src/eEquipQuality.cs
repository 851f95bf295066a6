/// <summary>
/// The grades rise from F at 0 to A at 5.
/// </summary>
public enum eEquipQuality
{

    //美術風格:C大眾貨（Common）
    F = 0,      //F四維
    E = 1,      //E四維
    D = 2,      //D四維
    C = 3,      //C四維
    B = 4,      //B四維
    A = 5       //A四維
}
