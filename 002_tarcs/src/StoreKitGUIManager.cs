/*
 * Empty Prime31 MonoBehaviourGUI subclass that declares no members of its own.
 */
using UnityEngine;
using Prime31;


public class StoreKitGUIManager : MonoBehaviourGUI
{}
