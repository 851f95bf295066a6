/*
 * Declares an empty MonoBehaviourGUI subclass that adds no members of its own.
 */
using UnityEngine;
using Prime31;


public class EtceteraGUIManagerTwo : MonoBehaviourGUI
{}
