/// <summary>
/// PvE battle kinds, with None at zero as the default value.
/// </summary>
public enum PVEType
{
	None,
	Normal,
	MultiForce
}
