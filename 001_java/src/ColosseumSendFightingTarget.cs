/*
 * Sends or discards a colosseum fight target held in SafeManager. FightType is fixed at
 * construction and picks the action: 0 challenges, 1 takes revenge, 2 clears both pending targets,
 * and 3 challenges behind a loading tip. For 0, 1 and 3, the target and pay type are read from
 * SafeManager and handed to the command system, and the used target entry is then removed.
 */
using UnityEngine;
public class ColosseumSendFightingTarget : GUICommandBase
{
    private int FightType;
    private ICommandSystem commandSystem;

	public ColosseumSendFightingTarget(int type, ICommandSystem _commandSystem, IGUICommandRegisterModule iCommandRegisterModule ) : base( iCommandRegisterModule )
	{
        FightType = type;
        commandSystem = _commandSystem;
	}
	
	public override void Execute( params object[] iArgs )
	{
        if (FightType == 0)
        {
            // These unboxing casts need the stored values to be exactly a boxed int and a boxed
            // byte; a value of any other boxed type throws InvalidCastException.
            commandSystem.Execute(typeof(WuYingChallenge).ToString(), (int)SafeManager.Instance.Get(eCommonString.ColosseumChallengeCommand.ToString()), (byte)SafeManager.Instance.Get(eCommonString.ColosseumPayType.ToString()));
            SafeManager.Instance.Remove(eCommonString.ColosseumChallengeCommand.ToString());
        }
        else if (FightType == 1)
        {
            commandSystem.Execute("WuYingRevenge", (int)SafeManager.Instance.Get(eCommonString.ColosseumRevengeCommand.ToString()), (byte)SafeManager.Instance.Get(eCommonString.ColosseumPayType.ToString()));
            SafeManager.Instance.Remove(eCommonString.ColosseumRevengeCommand.ToString());
        }
        else if (FightType == 2)
        {
            SafeManager.Instance.Remove(eCommonString.ColosseumRevengeCommand.ToString());
            SafeManager.Instance.Remove(eCommonString.ColosseumChallengeCommand.ToString());
        }
        else if (FightType == 3)
        {
            // Same as case 0, but a loading overlay with a tip chosen by condition 4 is shown
            // before the request is sent.
            NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 4);
            string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
            dataCenter.GetDialogController().ShowLoading(_context);
            commandSystem.Execute(typeof(WuYingChallenge).ToString(), (int)SafeManager.Instance.Get(eCommonString.ColosseumChallengeCommand.ToString()), (byte)SafeManager.Instance.Get(eCommonString.ColosseumPayType.ToString()));
            SafeManager.Instance.Remove(eCommonString.ColosseumChallengeCommand.ToString());
        }
	}
}
