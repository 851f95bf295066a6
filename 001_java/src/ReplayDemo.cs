/*
 * Debug overlay that replays fights by number: each Replay press switches to the fighting view,
 * runs the wager-detail command for the current number, then advances to the next number.
 */
using UnityEngine;
using System.Collections;

public class ReplayDemo : MonoBehaviour {

	public string a;

	public int fightingmember = 2127;
	public string _fightingmember = string.Empty;
	// Use this for initialization
	void Start () {
	
	}

	void OnGUI(){
		GUILayout.BeginArea(new Rect(0, 100, 200, 800));
		GUILayout.BeginHorizontal();
		GUILayout.Label(fightingmember.ToString());
		_fightingmember = GUILayout.TextField(_fightingmember, GUILayout.Width(Screen.width*0.2f), GUILayout.Height(Screen.height*0.1f));
		GUILayout.EndHorizontal();
		if(GUILayout.Button("Replay", GUILayout.Width(Screen.width*0.2f), GUILayout.Height(Screen.height*0.1f))){
			TeldatiaDebug.Log("_fightingmember : "+_fightingmember);
			// An empty field keeps the running number; non-numeric text makes Convert.ToInt32
			// throw.
			if(!_fightingmember.Equals(string.Empty))
				fightingmember = System.Convert.ToInt32(_fightingmember);
			TeldatiaDebug.Log("fightingmember : "+fightingmember);
			TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Fighting", "V_Fighting_TAll", false, false);
			GUICommandModule guiCommandModule = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
            // Arguments are the number followed by the bytes 0 and 1, in that order.
            guiCommandModule.ExecuteCommand(typeof(FuYingWagerPlayerDetailCommand).ToString(), new object[]{fightingmember, (byte)0, (byte)1});
			// With the field left empty, repeated presses step through 2127, 2128 and so on.
			fightingmember++;
			TeldatiaDebug.Log("fightingmember : "+fightingmember);
		}
		GUILayout.EndArea();
	}

	/// <summary>
	/// Runs a fight through FightingProcess.Battle, then waits five seconds before dropping the
	/// reference.
	/// </summary>
	IEnumerator goFighting(int speed, MemberData[] _player, MemberData[] _opponent){
		var _fp = new FightingProcess(speed, _player, _opponent);
		_fp.Battle();
		yield return new WaitForSeconds(5);
		_fp = null;

	}
}
