/// <summary>
/// Kind of soft-update node: Regist nodes are asked for with the suffix "R", Develop nodes with "D", AssetBundle nodes with none.
/// </summary>
public enum NodeType
{
	Regist,
	Develop,
	AssetBundle
}
