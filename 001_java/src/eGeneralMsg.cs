/// <summary>
/// General module messages: CameraEffectModule tells itself that a camera effect action starts or
/// stops.
/// </summary>
public enum eGeneralMsg
{
	eGM_Action_Start = 0,
	eGM_Action_Stop = 1,
}
