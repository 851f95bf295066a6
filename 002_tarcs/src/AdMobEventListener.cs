/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using Prime31;


public class AdMobEventListener : MonoBehaviour
{
}
