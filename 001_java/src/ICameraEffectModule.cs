/*
 * Camera transition effects, each taking an Action for when it ends; fade speed defaults to 1 and
 * the fade callback to null.
 */
using UnityEngine;
using System;

public interface ICameraEffectModule
{
    void MotionBlurAndFadOut(Vector3 iTargetPosition, Action iOnEffectEnd);
    void EncounterFuMo(Action iOnEffectEnd);
    void WakeUpFuMo(Action iOnEffectEnd);
    void FadIn(float iSpeed = 1, Action iOnEffectEnd = null);
    void FadOut(float iSpeed = 1, Action iOnEffectEnd = null);
    void SetFadActive(bool value);
}
