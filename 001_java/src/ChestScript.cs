/*
 * Plays a chest's intro clip followed by a looping idle clip when In is called. Out plays the exit
 * clip and lets AutoDestroy remove the object three seconds later.
 */
using UnityEngine;

public class ChestScript : MonoBehaviour
{
    public AnimationClip animIn;
    public AnimationClip animOut;
    public AnimationClip animStill;
    public ItemStruct itemStruct { get; set; }

    public void In()
    {
        animation[animStill.name].wrapMode = WrapMode.Loop;
        animation.Play(animIn.name);
        animation.PlayQueued(animStill.name);
    }

    public void Out()
    {
        gameObject.AddComponent<AutoDestroy>().time = 3f;
        animation.Play(animOut.name);
    }
}
