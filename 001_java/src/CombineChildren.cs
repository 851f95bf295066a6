using System.Collections;

/*
 * CombineChildren - Combines meshes so that you can attach and runtime combine some meshes.
 * 合并MESH的类，可用于游戏运行时将一些MESH动态的合并到一起。
 */

using UnityEngine;
using HashTable = System.Collections.Hashtable;

// It combines all child meshes into the parent, so that a complex object can be blown apart, but the original object still can keep its script.

// Combining meshes is very efficient, but too large meshes can give you problems with culling.
// Therefore it is adviced to not combine objects which stretch the whole level, even if they share materials.

// 合并给定的GameObject下的所有mesh（会导致重新分配GPU缓存）
// 应该被用来设置MESH的层级化结构（不成group的话设置起来超麻烦）
// 过“大”（尤其是贴图）的mesh不应该被合并，对于贴图的大小是有要求的，并且含蓄的表明了使用小贴图是比较好的==
// 材质和贴图可以很大的影响GFX的性能，同样也影响着渲染。
//
// 在开始时自动合并，这个脚本是需要被挂在父GameObject上。
//

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
    /* If true, a mesh triangle strip is generated in the combined mesh.
       This is faster to render, but might take much longer to generate. */
    public bool generateTriangleStrips    = true;

    void Start () {
        // 合并mesh
        Component[] filters  = GetComponentsInChildren(typeof(MeshFilter));
        // Converts each child into this object's local space, so the combined mesh renders
        // correctly under this transform.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        HashTable combines = new HashTable();

        // MeshCombine mesh
        for (int i=0;i<filters.Length;i++)
        {
            MeshFilter filter = (MeshFilter)filters[i];

            Renderer curRenderer  = filters[i].renderer;
				
            MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
            instance.mesh = filter.sharedMesh;

            // Disabled renderers and filters without a mesh are skipped and left untouched.
            if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
            {
                // World-to-local of the parent times local-to-world of the child gives the child's
                // pose relative to the parent.
                instance.transform = myTransform * filter.transform.localToWorldMatrix;

				Material[] materials = curRenderer.sharedMaterials;
                for (int m=0;m<materials.Length;m++) {
                    // More materials than submeshes reuse the last submesh: with 3 materials and 2
                    // submeshes, material 2 uses submesh 1.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

                    // Groups mesh parts by material, so each material becomes one combined mesh.
                    ArrayList objects = (ArrayList)combines[materials[m]];
                    if (objects != null) {
                        objects.Add(instance);
                    } else {
                        objects = new ArrayList ();
                        objects.Add(instance);
                        combines.Add(materials[m], objects);
                    }
                }

                // The source renderer is hidden so the mesh is not drawn twice; the child objects
                // and their scripts stay.
                curRenderer.enabled = false;
            }
        }

        foreach (DictionaryEntry de in combines) {
            ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

            // If no materials is needed. use original material
            if (combines.Count == 1)    {
                if (GetComponent(typeof(MeshFilter)) == null)
                    gameObject.AddComponent(typeof(MeshFilter));

                if (!GetComponent("MeshRenderer"))
                    gameObject.AddComponent("MeshRenderer");

                MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                renderer.material = (Material)de.Key;
                renderer.enabled = true;
            }
            else    // 创建一个子GameObject存放新的MESH
            {
                GameObject go = new GameObject("Combined mesh");

                go.transform.parent = transform;
                // Identity local transform, because the instance matrices are already relative to
                // this object.
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
        }
    }

}
