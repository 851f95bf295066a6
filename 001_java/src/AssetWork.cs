/*
 * Tracks asset IDs for loading in batches. Add queues valid IDs in a pending list, and Wait passes
 * that list to the asset module's LoadMany, moves it into a loaded-history list, and yields one
 * frame at a time until the returned wait list is empty. Load runs both steps for one ID. Unload
 * walks the history, unloads bundles whose state field is 1, and removes their dictionary and pool
 * entries before asking Unity to free unused assets. Lookups and instancing go straight to the
 * asset module.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetWork
{
    /// <summary>
    /// 构造
    /// </summary>
    private AssetWork()
    {
        // NewWork runs this constructor first, so the module found here is then replaced by the
        // one NewWork receives.
        this.assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();
    }

    /// <summary>
    /// 游戏中使用的资源管理模块
    /// </summary>
    public ITeldatiaAssetModule assetModule { get; private set; }

    /// <summary>
    /// 载入过的所有资源
    /// </summary>
    private List<string> all = new List<string>();

    /// <summary>
    /// 未提交的资源
    /// </summary>
    private List<string> current = new List<string>();

    /// <summary>
    /// 读取资源
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public UnityEngine.Object this[string key]
    {
        get { return this.assetModule[key]; }
    }

    /// <summary>
    /// 新建工作模式
    /// </summary>
    /// <param name="assetModule">资源模块</param>
    /// <returns>工作模式</returns>
    public static AssetWork NewWork(ITeldatiaAssetModule assetModule)
    {
        return new AssetWork { assetModule = assetModule };
    }

    public void Add(string assetID)
    {
        if (IsValid(assetID))
        {
            current.Add(assetID);
        }
    }

    public IEnumerator Wait()
    {
        List<TeldatiaAssetModule.TeldatiaWWW> waits = assetModule.LoadMany(current);
        // IDs are recorded in the history before the wait loop, so Unload can release them even if
        // the coroutine is stopped before loading ends.
        all.AddRange(current);
        current.Clear();
        // Nothing in this method removes entries from waits, so the loop can only end when the
        // list is emptied somewhere else.
        while (waits.Count > 0)
        {
            yield return null;
        }
    }

    /// <summary>
    /// 获取资源
    /// </summary>
    /// <param name="assetID"></param>
    /// <returns></returns>
    public UnityEngine.Object GetAsset(string assetID)
    {
        // An invalid ID returns null without reaching the asset module.
        return IsValid(assetID) ? this.assetModule[assetID] : null;
    }

    public static bool IsValid(string assetID)
    {
        return TeldatiaAssetModule.IsValid(assetID);
    }

    /// <summary>
    /// 实例化
    /// </summary>
    /// <param name="assetID"></param>
    /// <param name="parent"></param>
    /// <param name="inZero"></param>
    /// <returns></returns>
    public GameObject Instantiate(string assetID, Transform parent, bool inZero = false)
    {
        return inZero ? this.assetModule.InstantiateInZero(assetID, parent) : this.assetModule.Instantiate(assetID, parent);
    }

    public void Unload()
    {
        foreach (string asset in all)
        {
            AssetRow row = this.assetModule.FindAssetRow(asset);
            if (row != null)
            {
                if (this.assetModule.dict.ContainsKey(row.BundleName))
                {
                    TeldatiaAssetModule.AssetBundleState state = this.assetModule.dict[row.BundleName];
                    // Only bundles whose state field is 1 are unloaded. Unity's Unload(false)
                    // keeps objects already loaded from the bundle. Removing the dictionary entry
                    // means IDs that share the bundle skip it later in this loop.
                    if (state.state == 1)
                    {
                        state.assetBundle.Unload(false);
                        this.assetModule.dict.Remove(row.BundleName);
                    }
                }
                if (this.assetModule.pool.ContainsKey(row.AssetID))
                {
                    this.assetModule.pool.Remove(row.AssetID);
                }
            }
        }
        all.Clear();
        current.Clear();
        // This runs after the pool entries are dropped, so assets referenced only by those entries
        // can be freed.
        Resources.UnloadUnusedAssets();
    }

    public IEnumerator Load(string assetID)
    {
        // IDs that Add has already queued are loaded in the same batch as this one.
        Add(assetID);
        return Wait();
    }
}
