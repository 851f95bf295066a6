/*
 * Turns the object every frame so its forward axis points along the camera's back direction,
 * facing the camera; Camera.main is the fallback.
 */
using UnityEngine;

[AddComponentMenu("Plroyart Demo/Plroyart BillBoard Backward")]
public class MainCameraFacingBillboardBack : MonoBehaviour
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
		transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.back,
	   	        m_Camera.transform.rotation * Vector3.up);
	}

}
