/*
 * Loads a combo skill's sound and effect assets through an AssetWork and plays them when the skill
 * is triggered. Awake creates the AssetWork, Start finds the camera and the hero and enemy roots
 * under combo_stageRoot, and setAsset must finish loading before CustomLogic runs for anything to
 * play. CustomLogic plays the sound at once and then starts a coroutine. The coroutine shows the
 * stage, moves V_Soul_ComboSkill_TView out of the way, spawns the effect, waits for its animation
 * to end, moves the view back and hides the stage.
 */
using UnityEngine;
using System.Collections;
using com.weldanix.corgi.protocol;
// 於觸發時才呼叫播放覺醒技時請將此腳本掛上被需播放覺醒技之腳色上
public class ComboSkillCheck : ButtonCustomLogic {
	public ComboSkillData csd;
	private IAudioModule audioModule;
	private ITeldatiaAssetModule assetModule;
	public GameObject V_Soul_ComboSkill_TView;
	public GameObject combo_stageRoot;
	private Camera camera3D;
	private GameObject enermy_root;
	private GameObject hero_root;
	public AssetWork assetWork { get; private set; }
	/// <summary>
	/// Runs before Start, so assetWork exists before any caller can reach setAsset.
	/// </summary>
	void Awake () {
		audioModule = TeldatiaModuleManager.Instance.FindModule<AudioModule>() as IAudioModule;
		assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
		assetWork = assetModule.NewWork();
	}
    void Start () {
		camera3D = combo_stageRoot.transform.FindTransform("camera3D").gameObject.camera;
		// These roots are later used as parents for the spawned effect, chosen by csd.sfx_target.
		enermy_root = combo_stageRoot.transform.FindTransform ("enermy_root").gameObject;
		hero_root = combo_stageRoot.transform.FindTransform ("hero_root").gameObject;
	}
	public void setAsset(){
		TeldatiaThread.Start (setAsset123 ());
	}
	/// <summary>
	/// Sound and effect assets load together; CustomLogic only plays those that are valid and loaded.
	/// </summary>
	IEnumerator setAsset123(){
		assetWork.Add (csd.sndAssetID);
		assetWork.Add (csd.assetID);
		yield return StartCoroutine (assetWork.Wait ());
	}
	public override void CustomLogic(params object[] iArgs) {
		// If the sound is not yet in the module's pool, the sound is skipped with no retry; the
		// effect coroutine still starts.
		if(AssetWork.IsValid(csd.sndAssetID) && assetModule.pool.ContainsKey(csd.sndAssetID)){
			audioModule.PlaySE(assetWork[csd.sndAssetID] as AudioClip);
		}
		TeldatiaThread.Start (ComboSkillCoroutine ());
	}
	
	IEnumerator ComboSkillCoroutine() {
		combo_stageRoot.SetActive (true);
		if (AssetWork.IsValid (csd.assetID) && assetModule.pool.ContainsKey (csd.assetID) && assetWork [csd.assetID] != null) {
			Vector3 positionComboSkill = V_Soul_ComboSkill_TView.transform.position;
			// The view is lowered by 900 units only while the effect plays and is raised by the
			// same amount after the wait.
			positionComboSkill.y -= 900;
			V_Soul_ComboSkill_TView.transform.position = positionComboSkill;
			
			GameObject bossObj = null;
			// Targets 0 and 2 both place the effect under hero_root, and target 1 places it under
			// enermy_root.
			switch (csd.sfx_target) {
			case 0:
			case 2:
				bossObj = hero_root;
				break;
			case 1:
				bossObj = enermy_root;
				break;
			}
			GameObject combo_vfx = assetWork.Instantiate (csd.assetID,bossObj.transform, false);
			combo_vfx.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("BattleScene"));
			// The wait and the self-destruct share one duration, the length of the default
			// animation clip; for example, a 2.5 s clip gives AutoDestroy 2.5 and a 2.5 s wait.
			float combo_vfx_time = combo_vfx.animation [combo_vfx.animation.clip.name].length;
			combo_vfx.AddComponent<AutoDestroy> ().time = combo_vfx_time;
			
			yield return new WaitForSeconds (combo_vfx_time);
			
			// Uses the position copy taken before the move, so the view returns to where it was
			// when the effect started.
			positionComboSkill.y += 900;
			V_Soul_ComboSkill_TView.transform.position = positionComboSkill;
		}
		// Also turned off when the effect is invalid, not loaded yet or failed to load.
		combo_stageRoot.SetActive (false);
	}
}
