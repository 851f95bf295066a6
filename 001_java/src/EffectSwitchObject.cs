/*
 * Resolves target names to GameObjects, caching them in tempObjects, and after the delay calls
 * SetActive(sw) on them, then repeats the lookup in CheckObjectStatus from the next frame. The
 * searches include inactive children, since targets may already be off. A lookup that finds as
 * many cached objects as names discards the cache first and then searches again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sets the named objects, found by name on this object or its TeldatiaBasePlane children, active or
/// inactive according to sw.
/// </summary>
public class EffectSwitchObject : TeldatiaEffectBase {
	
	public bool sw;
	
	public int objectCount = 1;
	public string[] tartgetObjectsName = new string[1];
	private ArrayList tempObjects = new ArrayList();
	
	/////觸發時候
	public override void EffectApplication() {
		
		base.EffectApplication();
					
		StartCoroutine("SwitchObjectStatus");
	}
	
	/////循環
	public override void CycleEffect() {
		
		// Flipping sw makes the next run apply the opposite active state.
		if (isCycle) {
			
			if(sw){
				sw = false;
			} else {
				sw = true;
			}
		}
	}
	
	public void CheckDestroy() {
		
		if (isDestroy) {
			Destroy(gameObject);
		}
	}
	
	public override void OnDisable() {
		
		if(effectStatus == EffectStatus.Continued || effectStatus == EffectStatus.Forced || effectStatus == EffectStatus.ButtonExit){
			
			base.OnDisable();
			StopCoroutine("SwitchObjectStatus");
		}
		
	}

    private IEnumerator SwitchObjectStatus() {
		
		isRunning = true;
		
		if(checkDelayTime()){
			yield return new WaitForSeconds(delayTime);
		}
		
		CheckEnaleObject();
		
		// Unity refuses to start a coroutine on an inactive object, hence the check.
		if(this.gameObject.activeInHierarchy){
			StartCoroutine("CheckObjectStatus");
		}
		
		if(checkEndWaitTime()){
			yield return new WaitForSeconds(endWaitTime);
		}
		
		CheckDestroy();
		CycleEffect();
		EndEffect();

		StopCoroutine("SwitchObjectStatus");
		
		isRunning = false;
	}
	
	/// <summary>
	/// Resizes the name array to objectCount, keeping the leading names; extra slots stay null.
	/// </summary>
	public void ResetObjectCount(){
		
		ArrayList tempNames = new ArrayList();
		
		foreach (string tempString in tartgetObjectsName) {
			tempNames.Add(tempString);
		}
		
		tartgetObjectsName = new string[objectCount];
		
		for (int i=0; i<objectCount; i++) {
			
			if (i < tempNames.Count) {
				tartgetObjectsName [i] = tempNames [i].ToString ();
			} else {
				break;
			}
		}
		
	}
	
	public void CheckEnaleObject(){
		
		if(tartgetObjectsName != null) {
			
			if(tartgetObjectsName.Length > tempObjects.Count) {
				
				TeldatiaBasePlane[] tempObjs = gameObject.transform.GetComponentsInChildren<TeldatiaBasePlane>(true);
				
				for (int i = 0;i < tartgetObjectsName.Length; i++){
					
					// A match on this object's own name adds it and ends the search over all
					// remaining names.
					if(gameObject.transform.name == tartgetObjectsName[i]){
						tempObjects.Add(gameObject);
						break;
					}
					
					// Only the first child with the name is taken; new finds are appended to what
					// is already cached.
					for (int j = 0;j<tempObjs.Length;j++){
						
						if(tempObjs[j].transform.name == tartgetObjectsName[i]){
							tempObjects.Add(tempObjs[j].gameObject);
							break;
						}

					}
				}
				
				foreach(GameObject tempObject in tempObjects) {
					if(tempObject != null){
						tempObject.SetActive(sw);
					}
				}
				
			} else {
				
				// A full cache is dropped, and the recursive call searches again from empty.
				tempObjects = new ArrayList();
				
				if(tartgetObjectsName.Length > 0) {
					CheckEnaleObject();
				}
			}

		}
	}
	
	public IEnumerator CheckObjectStatus() {
		
		yield return null;
		
		if (tartgetObjectsName != null) {

			// Searches once per frame while fewer objects are cached than names; the call that
			// finds the cache full clears it and ends the loop.
			while (true) {

				bool temp = FindObjectForTeldatiaPlane();

				if (temp) {
					yield return new WaitForSeconds(Time.deltaTime);
				} else {
					break;
				}
			}
			
			foreach(GameObject _object in tempObjects) {
				if (_object != null) {
					_object.SetActive (sw);
				}
			}
		}
		
		StopCoroutine("CheckObjectStatus");
	}
	
	public bool FindObjectForTeldatiaPlane() {
		// Returns true after a search pass and false after clearing a full cache.
		if (tartgetObjectsName.Length > tempObjects.Count) {
			TeldatiaBasePlane[] tempObjs = gameObject.transform.GetComponentsInChildren<TeldatiaBasePlane>(true);
			
			for (int i = 0;i < tartgetObjectsName.Length; i++) {
				if (gameObject.transform.name == tartgetObjectsName[i]) {
					tempObjects.Add(gameObject);
					break;
				}
				
				for (int j = 0;j<tempObjs.Length;j++) {
					if (tempObjs[j].transform.name == tartgetObjectsName[i]) {
						tempObjects.Add(tempObjs[j].gameObject);
						break;
					}
				}
			}
			return true;
		} else {
			tempObjects = new ArrayList();
			return false;
		}
	}
	
}
