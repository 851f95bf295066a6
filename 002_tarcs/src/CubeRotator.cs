using UnityEngine;


/// <summary>
/// Spins its own transform about the forward axis while unpaused.
/// </summary>
public class CubeRotator : MonoBehaviour
{
	Transform cube;
	public float speed = 15f;
	bool shouldRotate = true;
	
	
	void Start()
	{
		cube = GetComponent<Transform>();
	}
	
	
	void Update()
	{
		if( shouldRotate )
			cube.Rotate( Vector3.forward, Time.deltaTime * speed );
	}
	
	
	// called from the UIButton's onClick action in the inspector
	public void togglePauseRotation()
	{
		Debug.Log( "toggle pause" );
		shouldRotate = !shouldRotate;
	}
}
