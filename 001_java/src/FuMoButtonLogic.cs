/*
 * Button logic that runs the callback last passed to OnClick. Each OnClick call replaces the
 * previous callback, and a press does nothing while none is set.
 */
using UnityEngine;
using System;

public class FuMoButtonLogic : ButtonCustomLogic
{
    private int wakeUpBossType;
    private Item items_data;
    private System.Action clickEvent;

    public FuMoButtonLogic()
    {
    }
    private void Awake() { }

    public override void CustomLogic(params object[] iArgs)
    {
        if (clickEvent != null)
        {
            clickEvent();
        }
    }

    public void OnClick(System.Action action)
    {
        clickEvent = action;
    }
}
