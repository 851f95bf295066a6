/*
 * Name-based helpers on Transform. FindTransform returns the first match, including inactive
 * descendants. FindTransforms collects every match but skips inactive descendants. Replace uses
 * FindTransforms to swap each match for a fresh prefab instance and returns the new transforms in
 * the same order. RemoveAllChildren destroys each direct child.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class TransformExtension
{
    /// <summary>
    /// 递归搜索子物体, 寻找指定的transform
    /// </summary>
    /// <param name="name">目标名字</param>
    public static Transform FindTransform(this Transform transform, string name)
    {
        if (transform.name == name)
            return transform;


        // `true` includes inactive descendants in the search.
        Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform result in transforms)
        {
            if (result.name == name)
                return result;
        }


        return null;
    }


    /// <summary>
    /// 递归搜索子物体, 寻找指定的transform
    /// </summary>
    /// <param name="name">目标名字</param>
    public static Transform[] FindTransforms(this Transform transform, string name)
    {
        List<Transform> results = new List<Transform>();


        if (transform.name == name)
            results.Add(transform);


        // Without includeInactive, inactive descendants are not searched, unlike FindTransform.
        Transform[] transforms = transform.GetComponentsInChildren<Transform>();
        foreach (Transform result in transforms)
        {
            if (result.name == name)
                results.Add(result);
        }


        return results.ToArray();
    }


    /// <summary>
    /// 通过给定的名字和预制体, 替换子物体
    /// </summary>
    /// <param name="isKeepSize">保持源的大小, 不使用目标大小(处理血条,战力等的问题)</param>
    public static Transform[] Replace(this Transform transform, string name, UnityEngine.Object prefab, bool isKeepSize = true)
    {
        Transform[] results = FindTransforms(transform, name);


        int max = results.Length;
        for (int i = 0; i < max; i++)
        {
            Transform source = results[i];
            // prefab must instantiate as a GameObject; otherwise `as` yields null.
            GameObject target = GameObject.Instantiate(prefab) as GameObject;
            target.name = source.name;
            target.transform.parent = source.parent;
            target.transform.position = source.position;
            target.transform.rotation = source.rotation;
            // With isKeepSize true the instance keeps the prefab's scale; with false it takes the
            // source's localScale.
            if (!isKeepSize)
                target.transform.localScale = source.localScale;


            // Destroy is deferred to the end of the frame, so the source stays in the hierarchy
            // until then.
            GameObject.Destroy(source.gameObject);


            // Each slot is overwritten with the replacement, so the returned array lists the new
            // transforms.
            results[i] = target.transform;
        }


        return results;
    }


    public static void RemoveAllChildren(this Transform transform)
    {
        // Destroy is deferred, so the children stay in place while this loop walks them and are
        // removed at the end of the frame.
        foreach (Transform t in transform)
        {
            GameObject.Destroy(t.gameObject);
        }
    }
}
