/*
 * Draws one row of the paged server list. CallSetObject only raises a flag, and Update fills in
 * the row on the next frame once the name label has been found. The row's index is the manager's
 * current page times six plus this row's num from TeldatiaExtenGameItemBase.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the server list; its slot on the current page comes from the TeldatiaExtenGameItemBase
/// num.
/// </summary>
public class MonoLogin_ServerAllListInfo : MonoBaseDisplay
{
    /// 更新狀態
    private bool refreshStatus = false;

    #region UI Object

    #region UI Object Enum
    /// <summary>
    /// UI物件列舉 本頁
    /// </summary>
    public enum eObjName
    {
        None = -1,
        nameText,
        ServerRangeSelected,
        MAX
    }
    #endregion

    #region UI Object String Dictionary

    /// <summary>
    /// The child named "black" fills the ServerRangeSelected slot; GetEnumFromString uses the same
    /// mapping.
    /// </summary>
    private static Dictionary<string, int> C_uiObjStrDic = new Dictionary<string, int>()
    {
        {"nameText",(int)eObjName.nameText},
        {"black",(int)eObjName.ServerRangeSelected}
    };

    #endregion

    #region UI Object Array
    /// <summary>
    /// UI物件陣列
    /// </summary>
    GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    #endregion

    #endregion

    #region Enum -> String

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "nameText": return (int)eObjName.nameText;

            case "black": return (int)eObjName.ServerRangeSelected;

        }
        return (int)eObjName.None;
    }
    #endregion

    void Start()
    {
        FindGameObject(ref ObjectList, gameObject);
    }

    void Update()
    {
        // Waiting until ObjectList[0] (the name label) is found means a call made before Start has
        // run is applied later rather than dropped.
        if (refreshStatus && ObjectList[0] != null)
        {
            refreshStatus = false;
            SetObject();
        }
    }


    /// <summary>
    /// 設置更新物件
    /// </summary>
    public void CallSetObject()
    {
        refreshStatus = true;
        Debug.Log("MonoLogin_ServerInfo被call啦!");
    }

    private void SetObject()
    {
        // 本身
        TeldatiaExtenGameItemBase cTempData = null;
        cTempData = gameObject.GetComponent<TeldatiaExtenGameItemBase>();

        if (cTempData != null)
        {
            var serverInfo = BeforeGameManager.instance.GetServerList();

            // Pages hold six rows: page 2 with num 3 gives index 2*6+3 = 15.
            int listX = ((BeforeGameManager.instance.GetNowPage() * 6) + (cTempData.num));

            Debug.Log("現在的頁數：" + BeforeGameManager.instance.GetNowPage());

            // An index past the end of serverlist leaves the row's text as it was.
            if (listX < serverInfo.serverlist.Length)
            {
                var server = serverInfo.serverlist[listX];
                ChangeText(server.server_name, ref ObjectList[(int)eObjName.nameText]);
            }
        }
    }

}
