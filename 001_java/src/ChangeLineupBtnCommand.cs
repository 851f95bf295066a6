/*
 * Turns the lineup stored in SafeManager into pack ids and asks ChangeLineupCommand to apply them.
 * It then shows a loading overlay with a random NPC tip.
 */
using UnityEngine;
public class ChangeLineupBtnCommand : GUICommandBase
{
	public ChangeLineupBtnCommand( IGUICommandRegisterModule iCommandRegisterModule ) : base( iCommandRegisterModule ) { }
	public override void Execute( params object[] iArgs )
	{
        Partner[] battleArray = SafeManager.Instance.Get(eCommonString.Lineup_BattleArray.ToString()) as Partner[];
        int[] lineup = new int[battleArray.Length];
        for (int i = 0; i < battleArray.Length; i++)
        {
            // Empty slots become -1 and slot order is kept, so {pack 7, null, pack 3} yields {7,
            // -1, 3}.
            lineup[i] = (battleArray[i] == null) ? -1 : battleArray[i].pack_id;
        }
		TeldatiaGUIManager.Instance.GetCommandSys().Execute( typeof(ChangeLineupCommand).ToString(), new object[2] { lineup, 0 } );
        NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dataCenter.GetDialogController().ShowLoading(_context);
	}
}
