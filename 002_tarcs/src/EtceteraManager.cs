/*
 * Declares an empty AbstractManager subclass that adds no members of its own.
 */
using UnityEngine;
using Prime31;


public class EtceteraManager : AbstractManager
{}
