/*
 * Shows a value by scaling the life_up child's x to it, for example 0.5 for half width; Start
 * finds that child by name when it is unset.
 */
using UnityEngine;

public class LifeBarScript : MonoBehaviour
{
	public Transform life_up;
	
	// Use this for initialization
	void Start ()
	{
		if(life_up==null)
			life_up = transform.Find("life_up");
	}
	
	//设置值
	public void SetValue(float v)
	{
		Vector3 size = life_up.localScale;
		life_up.localScale = new Vector3(v, size.y, size.z);
	}
}
