/*
 * Forwards the two training-trip server responses to TrainingTripModule, each with its request
 * packet. The response type selects the event sent: the state result maps to ShowTrainTripState
 * and the mode-selection result maps to SelectModeResult. All handling of the packets happens in
 * TrainingTripModule.
 */
using UnityEngine;

public class TrainingTripResponseModule : ResponseBaseModule
{    
    /// <summary>
    /// constructor
    /// </summary>
    public TrainingTripResponseModule()
    { 
 
    }

    #region Message
	protected override void OnMessageHandle (PacketType iPacketType, 
		GamePacket iSendPacket, GamePacket iResPacket)
	{
		// Any other packet type matches no case and is ignored.
		switch (iPacketType)
		{
            // server
            // 要求目前歷練狀態，結果
		    case PacketType.RequestTrainingTripStateResPacket:
                // 執行module 的方法
                TeldatiaModuleManager.Instance.SendMessage(
                    typeof(TrainingTripModule).ToString(), 
                    (int)eTrainingTripEventMessage.ShowTrainTripState, 
                    iSendPacket, 
                    iResPacket);
			    break;
            // server
            // 請求選擇歷練模式，結果
            case PacketType.TrainingTripResPacket:
                // 執行module 的方法
                TeldatiaModuleManager.Instance.SendMessage(
                    typeof(TrainingTripModule).ToString(),
                    (int)eTrainingTripEventMessage.SelectModeResult,
                    iSendPacket,
                    iResPacket);
				break;
		}
	}
    #endregion
}
