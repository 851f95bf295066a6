/*
 * Wraps the GoogleIAB plugin in a scene-persistent singleton that turns its global events into
 * per-call callbacks. Init stores a callback, which the billing supported or not-supported event
 * then answers. PurchaseProduct first queries a fixed set of SKUs and consumes any purchases
 * already owned. Only when that clearing step reports success does it start the purchase, whose
 * result goes to the stored purchase callback with the signature and the original JSON. Each
 * callback is kept in a single field, so a second call made before the first finishes replaces the
 * earlier callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPIAB_PORPG : MonoBehaviour {

	
	private static IAPIAB_PORPG m_inst;
    public static IAPIAB_PORPG instance {
		get {
			if (m_inst == null)
				m_inst = new GameObject ("IAPIAB_PORPG").AddComponent<IAPIAB_PORPG> ();
			return m_inst;
		}
	}

	void Awake(){
		DontDestroyOnLoad(gameObject);

		// AddComponent in the instance getter runs Awake at once, so these handlers are attached
		// before Init or PurchaseProduct can be called through instance.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	/// <summary>
	/// The result arrives later through billingSupportedEvent or billingNotSupportedEvent, which
	/// invoke m_Init_CallBack.
	/// </summary>
	public void Init(System.Action<bool> iCallBack){
		m_Init_CallBack = iCallBack;
		string key =  "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init(key);
	}
	
	private System.Action<bool> m_Init_CallBack;

	/// <summary>
	/// Holds the requested product id across the asynchronous clearing step until
	/// ConsumeEnd_CallBack starts the purchase.
	/// </summary>
	private string m_CurrentProductId = string.Empty;
	//PurchaseProduct_CallBack
	public void PurchaseProduct(string iProductId, System.Action<bool, string, string> iCallBack)
	{
		m_CurrentProductId = iProductId;
		m_PurchaseProduct_CallBack = iCallBack;
		
		Debug.Log("--------------------- 02 ");
		// Only exceptions thrown while starting the inventory query are caught here; failures
		// reported later by events reach the callbacks instead.
		try{
			
			//设置中清理掉所有道具
			ClearStoreItem_I_AlreadyHave(ConsumeEnd_CallBack);
		}catch(System.Exception ex){
			m_PurchaseProduct_CallBack.Invoke(false, "Exception=" + ex.Message, "-1");
		}
	}
	
	void ConsumeEnd_CallBack(bool iResult, string iMsg)
	{
		if(iResult)
		{
			//成功清理后购买
			GoogleIAB.purchaseProduct(m_CurrentProductId, "consume");
		}else{
			m_PurchaseProduct_CallBack.Invoke(false, " Clear Store Error = " + iMsg, "Error");
		}
	}
	
	private System.Action<bool, string, string> m_PurchaseProduct_CallBack;
	
	//*********************************************	
	void billingSupportedEvent(){
		m_Init_CallBack.Invoke(true);
		Debug.LogWarning("IAPIAB_PORPG - billingSupportedEvent");
	}
	
	void billingNotSupportedEvent( string error ){
		Debug.LogWarning("IAPIAB_PORPG - billingNotSupportedEvent: " + error);
		m_Init_CallBack.Invoke(false);
	}
	
	/// <summary>
	/// A success passes the signature as the second argument and the original JSON as the third; a
	/// null purchase still reports true with placeholder text.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase ){
		if(purchase != null)
			m_PurchaseProduct_CallBack.Invoke(true, purchase.signature, purchase.originalJson);
		else
			m_PurchaseProduct_CallBack.Invoke(true, "signature NULL", "originalJson NULL");
		
	}
	
	/// <summary>
	/// The numeric code is logged nowhere and is not forwarded; only the error text reaches the
	/// caller.
	/// </summary>
	void purchaseFailedEvent( string error, int iNumber ){
		Debug.LogWarning("IAPIAB_PORPG - purchaseFailedEvent: " + error);
		m_PurchaseProduct_CallBack.Invoke(false, error, string.Empty);
	}
	
	private System.Action<bool, string> m_ClearStoreItem_I_AlreadyHave_CallBack;
	
	void ClearStoreItem_I_AlreadyHave(System.Action<bool, string> iCallBack)
	{
		Debug.Log("--------------------- 03 ");
		m_ClearStoreItem_I_AlreadyHave_CallBack = iCallBack;
		
		// Only these SKUs are queried for purchases still owned.
		string[] skus = new string[] { "teldatia.gp.tzj_00045", "teldatia.gp.tzj_00250", "teldatia.gp.tzj_00500", "teldatia.gp.tzj_01000", "teldatia.gp.tzj_01700", "teldatia.gp.tzj_04000", "teldatia.gp.tzj_05800",  };
		GoogleIAB.queryInventory(skus);  
	}
		
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> iSkus ){
		// Empty SKU details count as a failure; no owned purchases counts as success, which leads
		// straight to the purchase.
		if(iSkus.Count == 0){
			m_ClearStoreItem_I_AlreadyHave_CallBack.Invoke(false, ",All Sell Skus  Error  iSkus .Count = 0 ");
			return;
		}
		if(purchases.Count == 0){
			m_ClearStoreItem_I_AlreadyHave_CallBack.Invoke(true, string.Empty);
			return;
		}
		// Collects the product id of every owned purchase and consumes them all in one call.
		List<string> skus = new List<string>();
		for (int k = 0; k < purchases.Count; k++) {
			skus.Add(purchases[k].productId);
		}
		ConsumeProduct(skus.ToArray());
	
	}
	
	void queryInventoryFailedEvent( string error ){
		Debug.LogWarning("IAPIAB_PORPG - queryInventoryFailedEvent: " + error);
		m_ClearStoreItem_I_AlreadyHave_CallBack.Invoke(false, ",queryInventoryFailedEvent: " + error);
	}
	
	
	//消费
	void ConsumeProduct(string[] iSkus)
	{
		GoogleIAB.consumeProducts(iSkus);
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		// Each consume success event reports the clearing as successful, which makes
		// ConsumeEnd_CallBack start the pending purchase.
		m_ClearStoreItem_I_AlreadyHave_CallBack.Invoke(true, string.Empty);
	}
	
	void consumePurchaseFailedEvent( string error ){
		Debug.LogWarning("IAPIAB_PORPG - consumePurchaseFailedEvent: " + error);
		// A null error still reports failure, just without detail text.
		if(error != null)
			m_ClearStoreItem_I_AlreadyHave_CallBack.Invoke(false, ",consumePurchaseFailedEvent: " + error);
		else
			m_ClearStoreItem_I_AlreadyHave_CallBack.Invoke(false, ",consumePurchaseFailedEvent: ");
	}
}
