/*
 * Turns the object every frame so its forward and up axes match the camera's; Camera.main is used
 * when none is set.
 */
using UnityEngine;

[AddComponentMenu("Plroyart Demo/Plroyart BillBoard Forward")]
public class MainCameraFacingBillboardForward : MonoBehaviour
{
    public Camera m_Camera;

    void Start()
    {
        if (m_Camera == null)
        {
            m_Camera = Camera.main;
        }
    }

	void Update() {
		transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
	   	        m_Camera.transform.rotation * Vector3.up);
	}
	
	
}
