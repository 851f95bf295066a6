/*
 * Empty MonoBehaviour that can be attached to a GameObject; declares no members.
 */
using UnityEngine;


public class StoreKitEventListener : MonoBehaviour
{}
