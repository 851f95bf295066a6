/// <summary>
/// Training trip events sent with TrainingTripModule's name; each is the eMsgCode that
/// TrainingTripModule.MessageHandle handles for it.
/// </summary>
public enum eTrainingTripEventMessage
{
    ShowTrainTripState = (int)eMsgCode.OnServerRequestTrainingTripStateRes,  //payload (request, reply)
    SelectModeResult = (int)eMsgCode.OnServerTrainingTripRes,                //payload (request, reply)
    RecoverCDState = (int)eMsgCode.OnTrainingTripCDisOver,                   //the cooldown ran out
}
