/*
 * Drives the PVE flow with the same countdown and press loop, pressing the first listed button
 * found each time the timer expires.
 */
using UnityEngine;


public class TelralixAutoPVE : MonoBehaviour {
	public const float updateInterval = 1.0F;
	public float timeleft;
	class Task {
		public string name;
		public float deltaTime;
		public Task(string name, float t) {this.name = name; this.deltaTime = t;}
	}
	/// <summary>
	/// A press of enterBtn waits seven seconds before the next try; every other task waits one
	/// second.
	/// </summary>
	Task[] tasks = new Task[]{
		new Task("enterBtn", 7f),
		new Task("confirmBtn", 1f),
		new Task("L_Fighting_Chat", 1f),
		new Task("confirmBtn1", 1f),
		new Task("confirmBtn2", 1f)};
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		if(timeleft > 0) {
			return ;
		}
		bool ok = false;
		// Presses at most one button per expiry, taking the first name found in list order.
		foreach(Task task in tasks) {
			GameObject go = GameObject.Find(task.name);
			if(go != null) {
				ok = true;
				go.GetComponent<ButtonExternBase>().ButtonUp();
				timeleft = task.deltaTime;
				break;
			}
		}
		if(!ok) { //也可能因為要擴充格子
			timeleft = 1.0f;
		}
	}
}
