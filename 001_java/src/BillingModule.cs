/*
 * Billing stub: Start does nothing, and PurchaseProduct only logs a warning without ever calling
 * its callback.
 */
using UnityEngine;
using System;

public class BillingModule : LogicBaseModule
{
    private bool  mIsInit = false;

    void Start()
    {
        
    }

    public void PurchaseProduct(AnySDKPayObject iAnySDKPayObject, Action<bool, string, string>iCallBack)
    {
        Debug.LogWarning("PurchaseProduct() Can't support the platform.");
    }
}
