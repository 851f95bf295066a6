/*
 * Plain component holding two public integers: an item key and a priority.
 */
using UnityEngine;

public class TeldatiaExtenGameItemBase : MonoBehaviour {
	
	
	#region variable
	public int num; //物件編號 key
	public int priority; //進出撿取的先後順序
	#endregion 


}
