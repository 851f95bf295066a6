/*
 * Destroys any existing GameManager object and clears the BeforeGameManager instance reference.
 * About 0.05 seconds later it loads the GameManager scene.
 */
using UnityEngine;

public class ToGameManagerScene : MonoBehaviour {

	float m_Time = 0.05f;

	void Awake(){
		GameObject gameManagerObject = GameObject.Find("GameManager");
		if(gameManagerObject != null){
			Destroy(gameManagerObject.gameObject);
		}
		if(BeforeGameManager._instance != null){
			BeforeGameManager._instance = null;
		}
	}

	void Start () {
		m_Time = 0.05f;
	}

	void Update () {
		m_Time -= Time.deltaTime;
		if(m_Time <= 0){
			Application.LoadLevel("GameManager");
		}
	}
}
