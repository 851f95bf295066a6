/*
 * Declares an empty MonoBehaviour subclass that adds no members of its own.
 */
using UnityEngine;
using Prime31;


public class EtceteraEventListener : MonoBehaviour
{}
