/*
 * Test GUI with buttons to initialize billing and to buy a test or a real product through the
 * IAPIAB_PORPG singleton. Each button logs the asynchronous result its callback receives.
 */
using UnityEngine;

public class IAPIAB_Example : Prime31.MonoBehaviourGUI
{
	

	void OnGUI()
	{		
		beginColumn();
		if( GUILayout.Button( "Initialize IAB" ) )
		{
			IAPIAB_PORPG.instance.Init((iResult) => 
			{
				Debug.Log("Init result =  " + iResult);
			});
		}
		if( GUILayout.Button( "Purchase Test Product" ) )
		{
			IAPIAB_PORPG.instance.PurchaseProduct("android.test.purchased", (iResult, Obj1, Obj2) => 
			{
				Debug.Log("PurchaseProduct " + Obj1);
			});
		}
		endColumn(true);
		
		if( GUILayout.Button( "Purchase Real Product" ) )
		{
			IAPIAB_PORPG.instance.PurchaseProduct("teldatia.gp.zs_00045", (iResult, Obj1, Obj2) => 
			{
				Debug.Log("PurchaseProduct " + Obj1);
			});
		}
		endColumn();
	}
	
}
