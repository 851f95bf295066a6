/*
 * Plays a timed result sequence for equipment strengthening, in either a god-make or a plain
 * strengthen mode. Start finds the left door, right door, hall and equip among the child
 * TeldatiaBasePlane objects by name. It then picks two effects on the equip: its looping bob and
 * its button-over color effect. DisplayDetail sets the lamp and instruction views for the chosen
 * mode. DisplayResult runs a coroutine that switches views through TeldatiaGUIManager and drives
 * the found objects by SendMessage with EffectStatus names, so godMake and result must be set
 * before it is called.
 */
using UnityEngine;
using System.Collections;

public class ChangeStrengthensResult : ButtonCustomLogic
{
		/// <summary>
		/// Chooses which sequence DisplayDetail and DisplayResultHandle run: true for god-make,
		/// false for plain strengthen.
		/// </summary>
		public bool godMake = false;
		// 結果 : true - 成功, false - 失敗
		public bool result = false;
		// 關門名稱
		public string doorLeftName;
		public string doorRightName;
		// 匠房
		public string hallName;
		// 裝備
		public string equipName;
		
		// 關門物件
		private GameObject doorLeft;
		private GameObject doorRight;
		
		// 匠房
		private GameObject hall;
		
		// 裝備
		private GameObject equip;
		/// <summary>
		/// The equip's child EffectMoving whose status was Continued at Start; EquipUpDown and
		/// StopEquipUpDown switch it on and off.
		/// </summary>
		private EffectMoving equipUpDown;
		/// <summary>
		/// The equip's child EffectChangeColor whose status was ButtonOver at Start; only the plain
		/// strengthen branch runs it.
		/// </summary>
		private EffectChangeColor equipChengColor;
		// 裝備上下動消失時間
		public float moveEquipTime = 1.0f;
		// 建造效果消失時間
		public float buildingTime = 1.0f;
		// 結果效果消失時間
		public float resultEffectTime = 1.0f;
		// 文字效果消失時間
		public float textEffectTime = 1.0f;
		
		// Use this for initialization
		void Start ()
		{
				// GetComponent reads equip, so the lookup by name must run first; if no child is
				// named equipName, equip stays null and GetComponent throws a
				// NullReferenceException.
				GetGameObject();
				GetComponent();
		}
		
		// 指令
		public override void CustomLogic (params object[] iArgs)
		{
		}
		
		// 取得裝備、匠房、關門
		private void GetGameObject()
		{
				// The array order fixes the result slots: 0 left door, 1 right door, 2 hall, 3
				// equip.
				string[] tempFindName = new string[] {doorLeftName, doorRightName, hallName, equipName};
				GameObject[] temp = new GameObject[tempFindName.Length];
				// Passing true includes inactive children, so objects hidden at Start are still
				// found; only objects that carry TeldatiaBasePlane can match.
				TeldatiaBasePlane[] findObjects = gameObject.transform.GetComponentsInChildren<TeldatiaBasePlane>(true);
				for( int i = 0; i < tempFindName.Length; ++ i ) {
						foreach( TeldatiaBasePlane thisObject in findObjects ) {
								// The first child with the name wins; a name with no match leaves
								// its slot null.
								if( thisObject.transform.name == tempFindName[i] ) {
										temp[i] = thisObject.gameObject;
										break;
								}
						}
				}
				
				doorLeft = temp[0];
				doorRight = temp[1];
				hall = temp[2];
				equip = temp[3];
		}
		
		// 取得要用到的元件
		private void GetComponent()
		{
				// Passing false searches active children only; if several have the Continued
				// status, the last one returned is kept.
				EffectMoving[] effectMovings = equip.GetComponentsInChildren<EffectMoving>(false);
				foreach( EffectMoving thisEffectMoving in effectMovings ) {
						if( thisEffectMoving.effectStatus == EffectStatus.Continued ) {
								equipUpDown = thisEffectMoving;
						}
				}
				
				EffectChangeColor[] effectChanges = equip.GetComponentsInChildren<EffectChangeColor>(false);
				foreach( EffectChangeColor thisEffectChange in effectChanges ) {
						if( thisEffectChange.effectStatus == EffectStatus.ButtonOver ) {
								equipChengColor = thisEffectChange;
						}
				}
		}
		
		public void DisplayDetail()
		{
				if( godMake ) {
						TeldatiaGUIManager.Instance.ChangeView("TLamp", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuild_TLamp", false, false);
						TeldatiaGUIManager.Instance.ChangeView("TInstruction", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuild_TInstruction", false, false);
				}
				else {
						TeldatiaGUIManager.Instance.ChangeView("TLamp", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Strengthen_TLamp", false, false);
						TeldatiaGUIManager.Instance.ChangeView("TInstruction", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Strengthen_TInstruction", false, false);
				}
		}
		
		public void DisplayResult()
		{
				// Started by name, so that the StopCoroutine(string) call at the end of the
				// handler can address it.
				StartCoroutine( "DisplayResultHandle" );
		}
		
		private IEnumerator DisplayResultHandle()
		{
				// God-make path: stop the bob, wait 1 s, show the building instruction, open the
				// doors and lower the equip, wait moveEquipTime, show the god-building effect for
				// buildingTime, clear the effect, raise the equip and close the doors, then wait
				// moveEquipTime again.
				if( godMake == true ) {
						StopEquipUpDown();
						yield return new WaitForSeconds(1.0f);
						TeldatiaGUIManager.Instance.ChangeView("TInstruction", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Building_TInstruction", false, false);
						EquipDown();
						yield return new WaitForSeconds(moveEquipTime);
						TeldatiaGUIManager.Instance.ChangeView("TEffect", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuilding_TEffect", false, false);
						yield return new WaitForSeconds(buildingTime);
						TeldatiaGUIManager.Instance.ChangeView("TEffect", string.Empty, string.Empty, "Strengthen", "V_Strengthen__TEffect", false, false);
						EquipUp();
						yield return new WaitForSeconds(moveEquipTime);
						if( result == true ) {
								TeldatiaGUIManager.Instance.ChangeView("TEffect", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuildSuccess_TEffect", false, false);
								// Success waits only half of resultEffectTime before the text, so
								// the default 1.0 gives 0.5 s.
								yield return new WaitForSeconds(resultEffectTime / 2.0f);
						}
						
						if( result == true ) {
								HallUpDown();
								TeldatiaGUIManager.Instance.ChangeView("TText", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuildSuccess_TText", false, false);
								
						}
						else {
								TeldatiaGUIManager.Instance.ChangeView("TText", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuildFail_TText", false, false);
						}
						yield return new WaitForSeconds(textEffectTime);
						
						// Restarts the bob loop that was stopped at the start, before showing the
						// final result view.
						EquipUpDown();
						if( result == true ) {
								TeldatiaGUIManager.Instance.ChangeView("TResult", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuildSuccess_TResult", false, false);
						}
						else {
								TeldatiaGUIManager.Instance.ChangeView("TResult", string.Empty, string.Empty, "Strengthen", "V_Strengthen_GodBuildFail_TResult", false, false);
						}
				}
				else {
						// Plain strengthen moves no doors or equip; the equip changes color
						// instead.
						StopEquipUpDown();
						yield return new WaitForSeconds(1.0f);
						TeldatiaGUIManager.Instance.ChangeView("TInstruction", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Building_TInstruction", false, false);
						
						ChengEquipColor();
						TeldatiaGUIManager.Instance.ChangeView("TEffect", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Strengthening_TEffect", false, false);
						yield return new WaitForSeconds(buildingTime);
						// Runs as its own coroutine, so its 1 s wait does not hold up the effect
						// that follows.
						StartCoroutine( "StopChengEquipColor" );
						// In this branch true shows the crit effect and text and waits
						// resultEffectTime; false clears the effect at once and still shows the
						// strengthen-success text.
						if( result == true ) {
								TeldatiaGUIManager.Instance.ChangeView("TEffect", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Crit_TEffect", false, false);
								yield return new WaitForSeconds(resultEffectTime);
						}
						else {
								TeldatiaGUIManager.Instance.ChangeView("TEffect", string.Empty, string.Empty, "Strengthen", "V_Strengthen__TEffect", false, false);
						}
						
						HallUpDown();
						if( result == true ) {
								TeldatiaGUIManager.Instance.ChangeView("TText", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Crit_TText", false, false);
						}
						else {
								TeldatiaGUIManager.Instance.ChangeView("TText", string.Empty, string.Empty, "Strengthen", "V_Strengthen_StrengthenSuccess_TText", false, false);
						}
						yield return new WaitForSeconds(textEffectTime);
						
						EquipUpDown();
						TeldatiaGUIManager.Instance.ChangeView("TResult", string.Empty, string.Empty, "Strengthen", "V_Strengthen_Strengthen_TResult", false, false);
				}
				
				StopCoroutine( "DisplayResultHandle" );
		}
		
		// 開門
		private void OpenDoor()
		{
				// SendMessage calls the method named by the EffectStatus value on every component
				// of each door object.
				doorLeft.SendMessage( EffectStatus.ButtonDown.ToString() );
				doorRight.SendMessage( EffectStatus.ButtonDown.ToString() );
		}
		
		// 關門
		private void CloseDoor()
		{
				doorLeft.SendMessage( EffectStatus.ButtonUp.ToString() );
				doorRight.SendMessage( EffectStatus.ButtonUp.ToString() );
		}
		
		// 裝備下降
		private void EquipDown()
		{
				// The doors open before the equip is told to descend; EquipUp reverses this order.
				OpenDoor();
				equip.SendMessage( EffectStatus.ButtonDown.ToString() );
		}
		
		// 裝備上升
		private void EquipUp()
		{
				equip.SendMessage( EffectStatus.ButtonUp.ToString() );
				CloseDoor();
		}
		
		// 裝備上下移動
		private void EquipUpDown()
		{
				equipUpDown.ChangeMyEffectStatus(EffectStatus.Continued);
		}
		
		// 裝備上下移動停止
		private void StopEquipUpDown()
		{
				// Approach is the status used here to end the loop that Continued starts.
				equipUpDown.ChangeMyEffectStatus(EffectStatus.Approach);
		}
		
		// 改變裝備顏色
		private void ChengEquipColor()
		{
				equipChengColor.ChangeMyEffectStatus(EffectStatus.Continued);
		}
		
		// 停止改變裝備顏色
		private IEnumerator StopChengEquipColor()
		{
				// Ends the color loop first, then sends ButtonExit to the equip after 1 s.
				equipChengColor.ChangeMyEffectStatus(EffectStatus.Approach);
				yield return new WaitForSeconds(1.0f);
				equip.SendMessage(EffectStatus.ButtonExit.ToString());
		}
		
		// 匠房上下跳動
		private void HallUpDown()
		{
				// Sends only ButtonDown; this class never sends the hall a matching ButtonUp.
				hall.SendMessage( EffectStatus.ButtonDown.ToString() );
		}
}
