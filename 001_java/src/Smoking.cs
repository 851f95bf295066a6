using UnityEngine;

/// <summary>
/// Marks the smoke effect an actor carries (ActorData.assetSmoking); StageModule.SetActorData keeps
/// it in Actor.smoking_vfx. The effect's own prefab plays it.
/// </summary>
public class Smoking : MonoBehaviour
{
}
