/*
 * Sets a layer on a GameObject and, through depth-first recursion over its transform children, on
 * every descendant.
 */
using UnityEngine;

public static class GameObjectExtension
{
    public static void SetLayerRecursively(this GameObject go, int layer)
    {
        go.layer = layer;

        foreach (Transform child in go.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }
}
