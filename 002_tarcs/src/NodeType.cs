/// <summary>
/// Kind of soft-update node: Regist and Develop nodes are asked for with the suffix "R", AssetBundle nodes with none.
/// </summary>
public enum NodeType
{
	Regist,
	Develop,
	AssetBundle
}
