/// <summary>
/// Holds one public field, enemy_id, for an enemy entry.
/// </summary>
public class EnemySetting {

	public int enemy_id;
}
