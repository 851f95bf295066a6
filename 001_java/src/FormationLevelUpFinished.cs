/*
 * Fires a one-shot completion callback and plays a named sound effect, ignoring an empty name.
 */
using UnityEngine;

public class FormationLevelUpFinished : MonoBehaviour
{
    public delegate void delEventHandler();
    public delEventHandler EventHandler = null;

    public void LevelUpFinishedEvent()
    {
        if (EventHandler != null)
        {
            // The handler is cleared before the call, so each assigned handler runs once and may
            // set its successor.
            var _handler = EventHandler;
            EventHandler = null;
            _handler();
        }
    }

    public void PlaySE(string SoundName)
    {
        if (SoundName != string.Empty)
        {
            TeldatiaGUIManager.Instance.GetAudioModule().PlaySE(SoundName);
        }
    }
}
