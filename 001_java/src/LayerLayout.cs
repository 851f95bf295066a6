/// <summary>
/// The None value marks that no layout is applied.
/// </summary>
public enum LayerLayout
{
	Up,  
	Down,
	Right,
	Left,
	
	None,
	// Older name of None (a slide with no extension direction).
	NoExtensionLayer = None
}
