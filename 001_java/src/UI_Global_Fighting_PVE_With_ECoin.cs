/// <summary>
/// The e-coin retry of the PVE fight: UI_Global_Fighting_PVE in mode 1. Its type name is the key
/// GUICommandRegisterModule registers that entry under (UI_CommandEnum.UI_Global_Fighting_PVE_With_ECoin),
/// which the "retry with e-coin" dialog names as its next command.
/// </summary>
public class UI_Global_Fighting_PVE_With_ECoin : UI_Global_Fighting_PVE
{
	public UI_Global_Fighting_PVE_With_ECoin() : base(1)
	{
	}
}
