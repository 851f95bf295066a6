/*
 * Holds an asset ID and a bulletin-board flag for a scene object.
 */
using UnityEngine;

public class Adornment : MonoBehaviour
{
    public string assetID = string.Empty;
    public bool isBulletinboard = true;
}
