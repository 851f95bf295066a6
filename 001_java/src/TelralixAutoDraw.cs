/*
 * Presses scene buttons automatically: when the countdown runs out it presses the first listed
 * object present in the scene, then waits that task's delay before trying again.
 */
using UnityEngine;


public class TelralixAutoDraw : MonoBehaviour {
	public const float updateInterval = 1.0F;
	public float timeleft;
	class Task {
		public string name;
		public float deltaTime;
		public Task(string name, float t) {this.name = name; this.deltaTime = t;}
	}
	Task[] tasks = new Task[]{
		new Task("emptyCollider", 1f),
		new Task("callSoul5", 1f),
		new Task("callSoul4", 1f),
		new Task("callSoul3", 1f),
		new Task("callSoul2", 1f),
		new Task("callSoul1", 1f)};
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		if(timeleft > 0) {
			return ;
		}
		bool ok = false;
		// List order is priority; the earliest name found wins when several buttons exist.
		foreach(Task task in tasks) {
			GameObject go = GameObject.Find(task.name);
			if(go != null) {
				ok = true;
				go.GetComponent<ButtonExternBase>().ButtonUp();
				timeleft = task.deltaTime;
				break;
			}
		}
		// If no button is found, it retries after one second.
		if(!ok) { //也可能因為要擴充格子
			timeleft = 1.0f;
		}
		
	}
	public override string ToString() {
		return "自動抽卡";
	}

}
