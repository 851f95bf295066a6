/*
 * Stores a map's list of adornment asset ID strings as a serialized field.
 */
using UnityEngine;

public class MapSetting : MonoBehaviour
{
    public string[] adornment_AssetID;
}
