/// <summary>
/// One serializable group entry: its object, its on/off state and its TeldatiaBasePlane effect.
/// </summary>
[System.Serializable]
public class GroupMember
{
    public  UnityEngine.GameObject groupObject;     
		public  bool groupStatus;
		public TeldatiaBasePlane effectCenter;
		
		public override string ToString()
		{
			return groupObject.transform.name+" : "+groupStatus+" + "+effectCenter;
		}
		
}
