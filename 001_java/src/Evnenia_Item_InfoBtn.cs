using UnityEngine;

/// <summary>
/// Use button of a backpack entry: it looks for the slot number two levels up and sends a use
/// request for one item.
/// </summary>
public class Evnenia_Item_InfoBtn : ButtonCustomLogic
{
    private int num = -1;
    public override void CustomLogic(params object[] iArgs)
    {
        // Relies on the button sitting exactly two levels below the entry that carries
        // TeldatiaExtenGameItemBase.
        TeldatiaExtenGameItemBase _Itembase = gameObject.transform.parent.transform.parent.GetComponent<TeldatiaExtenGameItemBase>();
        if (_Itembase != null)
        {
            num = _Itembase.num;
            if (num != -1)
            {
                int _nowPage = (int)SafeManager.Instance.Get("BE_ItemPage");
                // Same page*5+slot index as Evnenia_Item_Info, but unchecked here, so a stale page or
                // slot can index out of range.
                Item _Value = (SafeManager.Instance.Get("BE_Items") as Item[])[(_nowPage * 5) + num];
                IDataForGUI _data = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI;
                NpcChatData _npcData = _data.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eNpcConditions.none);
                string tempContext = (_npcData == null) ? string.Empty : _npcData.context;
                // The loading dialog shows a random NPC tip; with no tip the text is empty.
                _data.GetDialogController().ShowLoading(tempContext);
                // Arguments are the pack id, -1 and an amount of 1.
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(BagUseItemCommand).ToString(), _Value.pack_id, -1, 1);
            }
        }
    }
}
