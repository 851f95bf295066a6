/*
 * Asset loading contract: assets are named by ID and looked up in a table of AssetRow entries.
 * Loads run as TeldatiaWWW works, held in a list and in a pool keyed by ID. Asset bundle states
 * are tracked in a dictionary, and the interface is partial, so other declarations may add
 * members.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial interface ITeldatiaAssetModule
{
    List<TeldatiaAssetModule.TeldatiaWWW> works { get; }
    Dictionary<string/*ID*/, TeldatiaAssetModule.TeldatiaWWW> pool { get; }
    Dictionary<string/*字典*/, TeldatiaAssetModule.AssetBundleState> dict { get; }
    
    /// <summary>
    /// 名稱、類型和檔名都對應表
    /// </summary>
    Dictionary<string, AssetRow> table { get; }

    /// <summary>
    /// Indexer returning the loaded UnityEngine.Object for a key.
    /// </summary>
    UnityEngine.Object this[string key] { get; }

    /// <summary>
    /// Takes an optional callback receiving the TeldatiaWWW; isOnlyLoadAssetBundle defaults to
    /// false.
    /// </summary>
    TeldatiaAssetModule.TeldatiaWWW Load(string assetId, Action<TeldatiaAssetModule.TeldatiaWWW> callback = null, bool isOnlyLoadAssetBundle=false);
    /// <summary>
    /// Returns an IEnumerator, so it fits a Unity coroutine.
    /// </summary>
    System.Collections.IEnumerator Wait();
    void Unload(string aid);
    void UnloadAll();
    List<TeldatiaAssetModule.TeldatiaWWW> LoadMany(params string[] assetIDs);
    List<TeldatiaAssetModule.TeldatiaWWW> LoadMany(List<string> assetIDList);
    void LoadMany(Action callback, List<string> assetIDList);
    void LoadMany(Action callback, params string[] assetIDList);
    GameObject Instantiate(string assetID, Transform parent);
    GameObject InstantiateInZero(string assetID, Transform parent);
    AssetWork NewWork();
    AssetRow FindAssetRow(string aid);
}
