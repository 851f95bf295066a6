/// <summary>
/// The None value marks that no layout is applied.
/// </summary>
public enum LayerLayout
{
	Up,  
	Down,
	Right,
	Left,
	
	None
}
