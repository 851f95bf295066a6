/*
 * Draws an 80-pixel toggle button in the screen's top-right corner. Each click flips
 * isComboSkillCheck, which starts true, and relabels the button "Check" or "Not".
 */
using UnityEngine;

public class ComboSkillCheckButton : MonoBehaviour {
	
	private string battonName = string.Empty;
	private bool bCheck = true;
	public bool isComboSkillCheck{
		get{
			return bCheck;
		}
	}
	// Use this for initialization
	void Start () {
		battonName = "Check";
	}

	void OnGUI() {
		GUILayout.BeginArea(new Rect(Screen.width - 90, 10, 90, 90));
		
		if (Button(battonName)){
			bCheck = !bCheck;
			if(bCheck){
				battonName = "Check";
			} else {
				battonName = "Not";
			}
		}

		
		GUILayout.EndArea();
	}
	
	bool Button(string content) {
		return GUILayout.Button(content, GUILayout.Width(80), GUILayout.Height(80));
	}
}
