/*
 * Opens an external purchase page in the browser and also offers an MD5 hex helper.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;


public class Store_GoToOtherBuy : ICommand
{
    IDataForGUI DC;

    public void Execute(params object[] iArgs)
    {
        string mUrl = SafeManager.Instance.Get("Store_Other_Buy").ToString();

        DC = DataModule.GetDataCenterForGUI();

        IDataForLogic DC1 = (object)TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;

        //取得儲値方式
        int mPayment = DC1.storeService.GetBusinesseType();

        //取得伺服器ID
        ServerList mServerLit = BeforeGameManager.instance.GetNowChoiceServer();
        // The stored value is the format string, and the player ID, the server ID and the business
        // type fill arguments 0, 1 and 2.
        string mGoUrl = string.Format(mUrl
            , DC.playerID
            , mServerLit.server_id
            , mPayment);

        Application.OpenURL(mGoUrl);
    }

    /// <summary>
    /// Each of the 16 hash bytes becomes two lowercase hex digits, for example 0x0A becomes "0a",
    /// so PadLeft(32) changes nothing.
    /// </summary>
    public string GetMD5String(string iString)
    {
        UTF8Encoding encode = new UTF8Encoding();
        byte[] generateByte = encode.GetBytes(iString);

        MD5 hash = new MD5CryptoServiceProvider();
        byte[] hashByte = hash.ComputeHash(generateByte);

        string md5String = string.Empty;
        for (int i = 0; i < hashByte.Length; i++)
        {
            md5String += System.Convert.ToString(hashByte[i], 16).PadLeft(2, '0');
        }

        string mResult = md5String.PadLeft(32, '0');
        return mResult;
    }
}
