/*
 * Prime31 GUI behaviour exposing one public cube GameObject, assignable in Inspector.
 */
using UnityEngine;
using Prime31;


public class FacebookGUIManager : MonoBehaviourGUI
{
	public GameObject cube;
}
