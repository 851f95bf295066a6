/// <summary>
/// 按鈕點擊事件，跟據列表類型進行判斷
/// </summary>
public class Evnenia_Friend_InfoBtn : ButtonCustomLogic
{
    /// <summary>
    /// The absolute index into the friend list, set by Evnenia_Friend_Info. A value of -1 means no
    /// click action.
    /// </summary>
    public int num = -1;
    
    /// <summary>
    /// Stores the clicked friend as BE_TargetFriend, then picks a command by the stored list type:
    /// 0 runs the check command, 1 the delete dialog, and 2 or Recommend the invite command.
    /// </summary>
    public override void CustomLogic(params object[] iArgs)
    {
        // -1 is the unset value, so a button that was never given a friend does nothing.
        if (num != -1)
        {
            FriendStruct[] tempDataArray = (FriendStruct[])SafeManager.Instance.Get(SafeStringType.BE_Friend_List);
            if (tempDataArray != null)
            {
                // num is the absolute index across pages, page times 4 plus slot, so it indexes
                // the whole stored list.
                SafeManager.Instance.Set(SafeStringType.BE_TargetFriend, tempDataArray[num]);
            }
            TeldatiaDebug.Log(tempDataArray[num]);

            // Types are compared as raw ints 0, 1 and 2, except Recommend, which uses its enum
            // value; any other type runs no command.
            if ((int)(eFriendListType)SafeManager.Instance.Get(SafeStringType.BE_Friend_ListType) == 0)
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_Check).ToString());
            }
            else if ((int)(eFriendListType)SafeManager.Instance.Get(SafeStringType.BE_Friend_ListType) == 1)
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_DeleteCallDiaLog).ToString());
            }
            else if ((int)(eFriendListType)SafeManager.Instance.Get(SafeStringType.BE_Friend_ListType) == 2)
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_Invite).ToString());
            }
            else if ((int)(eFriendListType)SafeManager.Instance.Get(SafeStringType.BE_Friend_ListType) == (int)eFriendListType.Recommend)
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute( typeof( GUIFriend_Btn_Invite ).ToString() );
            }
        }
    }
}
