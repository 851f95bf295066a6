/*
 * Declares an empty subclass of AbstractManager that adds no members of its own.
 */
using UnityEngine;
using Prime31;


public class AdMobManager : AbstractManager
{}
