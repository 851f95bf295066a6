/*
 * Button command for the trip reward UI. When executed, it ignores its arguments and sends
 * DataModule the TwoDUIShow_To2D_3 training-trip internal message.
 */
using UnityEngine;


public class TrainingTrip_TripRewardUICommand : GUICommandBase
{
    
    public TrainingTrip_TripRewardUICommand(IGUICommandRegisterModule iCommandRegisterModule)
        : base( iCommandRegisterModule )
    {
    }

    
    public override void Execute( params object[] iArgs )
    {
		TeldatiaModuleManager.Instance.SendMessage( typeof( DataModule ).ToString(), (int)eMsgCode.OnTrainingTrip_InternalMsg, (int)TrainingTripModule.eInternalMsg.TwoDUIShow_To2D_3 );
	}
}
