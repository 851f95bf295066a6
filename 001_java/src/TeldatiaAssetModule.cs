/*
 * Loads assets by ID, first reading an asset table from a local bundle file, then turning each ID
 * into a bundle name and an asset name and fetching the asset from that bundle or from Resources.
 * Start fills table and then sets isTableFinish, and every load coroutine waits on that flag
 * before it looks up its row. Load creates one TeldatiaWWW per ID still in progress and runs its
 * LoadAsset coroutine. Opened bundles are shared through dict, keyed by bundle name, and finished
 * requests are kept in pool, keyed by asset ID, which the indexer and the Instantiate methods
 * read. Unload and UnloadAll release bundles and drop them from dict.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial interface ITeldatiaAssetModule
{
}

public class TeldatiaAssetModule : TeldatiaModule, ITeldatiaAssetModule
{
    public const string AssetTable = "AssetRow";
    public const string AssetTableLocal = "AssetRowLocal";
    
    /// <summary>
    /// When true, rows are still looked up for their bundle and asset names, but no bundle is
    /// opened, so each asset comes from ResourcesLoad.
    /// </summary>
    public static bool IS_ALWAYS_RESOURCE = false;
    

    /// <summary>
    /// Values for AssetBundleState.state: a bundle is Loading while its WWW request runs, then
    /// becomes Loaded or DoNotExist.
    /// </summary>
    public const int Loading = 0;
    public const int DoNotExist = -1;
    public const int Loaded = 1;

    bool isTableFinish = false;

    /// <summary>
    /// Requests still running; Load reuses an entry here for a repeated asset ID, and Wait polls
    /// until the list is empty.
    /// </summary>
    List<TeldatiaWWW> _works = new List<TeldatiaWWW>();
    public List<TeldatiaWWW> works { get { return _works; } }

    /// <summary>
    /// Finished requests keyed by asset ID; a later load of the same ID replaces the entry.
    /// </summary>
    Dictionary<string, TeldatiaWWW> _pool = new Dictionary<string, TeldatiaWWW>();
    public Dictionary<string, TeldatiaWWW> pool { get { return _pool; } }

    /// <summary>
    /// One state per bundle name, shared by all requests, so a bundle file is opened once for as
    /// long as its entry stays here.
    /// </summary>
    Dictionary<string, AssetBundleState> _dict = new Dictionary<string, AssetBundleState>();
    public Dictionary<string, AssetBundleState> dict { get { return _dict; } }

    public Dictionary<string, AssetRow> table { get; private set; }

    /// <summary>
    /// One asset request and its result: isDone turns true when the search ends, and isError when
    /// neither a bundle nor Resources produced the asset.
    /// </summary>
    public class TeldatiaWWW
    {
        public TeldatiaAssetModule teldatiaAssetModule;
        public string assetId;
        public string bundleName;
        public string assetName;
        public Object asset;
        public bool isDone;
        public bool isError;
        public System.Action<TeldatiaWWW> callback;
        public bool isOnlyLoadAssetBundle;

        public IEnumerator LoadAsset()
        {
            // FindAssetRow reads table, so the table must be parsed before the lookup below.
            while (!teldatiaAssetModule.TableReadFinish())
                yield return null;

            yield return null;

            isDone = false;
            var item = teldatiaAssetModule.FindAssetRow(assetId);
            
            // An ID missing from the table is treated as a Resources path: with an empty
            // bundleName, ResourcesLoad builds Asset/AssetBundles/<assetId>.
            if (item == null)
            {
                bundleName = string.Empty;
                assetName = assetId;
            }
            
            
            else if(IS_ALWAYS_RESOURCE)
            {
                bundleName = item.BundleName;
                assetName = item.AssetName;
            }
            else
            {
                bundleName = item.BundleName;
                assetName = item.AssetName;
                // 已讀取過資源
                if (teldatiaAssetModule.dict.ContainsKey(bundleName))
                {
                    var abs = teldatiaAssetModule.dict[bundleName];

                    // Another TeldatiaWWW already started this bundle. Wait for it so the same file
                    // is never opened twice; afterwards the state is Loaded or DoNotExist.
                    while (abs.state == Loading)
                        yield return null;

                    // Bundle-only requests finish here even when the bundle failed (DoNotExist).
                    // They skip the Resources fallback, the error flag and the pool entry, and
                    // they leave works here.
                    if (isOnlyLoadAssetBundle)
                    {
                        teldatiaAssetModule.works.Remove(this);
                        isDone = true;

                        if (callback != null) 
                            callback(this);
                        callback = null;

                        yield break;
                    }
                    // When the bundle failed or lacks the asset, asset stays null and the
                    // Resources fallback below runs.
                    if (abs.state == Loaded && abs.assetBundle.Contains(assetName))
                    {
                        asset = abs.assetBundle.Load(assetName);
                    }
                }
                    // 未讀取過資源
                else
                {
                    // The state is registered as Loading before the first yield, so requests for
                    // this bundle started meanwhile wait on it instead of opening the file again.
                    var abs = new AssetBundleState();
                    abs.state = Loading;
                    teldatiaAssetModule.dict.Add(bundleName, abs);

                    string path = GetLocalPath(bundleName);
                    
                    WWW www = new WWW(path);
                    yield return www;

                    // On error nothing is taken from the bundle and the request falls through to
                    // the Resources fallback, bundle-only requests included.
                    if (www.error != null)
                    {
                        abs.state = DoNotExist;
                    }
                    else
                    {
                        abs.state = Loaded;
                        abs.assetBundle = www.assetBundle;

                        if (isOnlyLoadAssetBundle)
                        {
                            teldatiaAssetModule.works.Remove(this);
                            isDone = true;

                            if (callback != null) 
                                callback(this);
                            callback = null;
                            
                            yield break;
                        }

                        if (abs.assetBundle.Contains(assetName))
                        {
                            asset = abs.assetBundle.Load(assetName);
                        }
                    }
                }
            }

            // 若上述都沒有的話
            if (asset == null)
            {
                // Also reached when the ID had no row or IS_ALWAYS_RESOURCE is set; isError
                // records whether Resources found anything.
                asset = ResourcesLoad(bundleName, assetName);
                isError = asset == null;
            }
            
            

            // The callback runs before the pool entry is written, so inside the callback the
            // request is reachable through its argument but not through the indexer. Clearing it
            // afterwards makes each chained callback run once.
            isDone = true;
            if (callback != null) 
                callback(this);
            callback = null;

            if (isError)
                TeldatiaDebug.LogError(string.Format("AssetModule cann't find the assetID of '{0}'.", assetId));

            if (teldatiaAssetModule.pool.ContainsKey(assetId))
                teldatiaAssetModule.pool[assetId] = this;
            else
                teldatiaAssetModule.pool.Add(assetId, this);

            // Once removed, a new Load for the same ID starts a fresh request instead of reusing
            // this one.
            teldatiaAssetModule.works.Remove(this);
            
        }
    }

    public class AssetBundleState
    {
        public AssetBundle assetBundle;
        public int state;
    }

    private static string GetLocalPath(string fileName)
    {
        return string.Format("file:///{0}.AssetBundle", TordaRixUpdatesConfig.MergeLocalFilePath(fileName));
    }

    public static Object ResourcesLoad(string bundleName, string assetName)
    {
        const string path = "Asset/AssetBundles";

        string newpath;

        // Example: bundle ui with asset icon gives Asset/AssetBundles/ui/icon; bundle icon with
        // asset icon, or an empty bundle name, gives Asset/AssetBundles/icon.
        if (string.IsNullOrEmpty(bundleName) || bundleName.Equals(assetName))
        {
            newpath = string.Format("{0}/{1}", path, assetName);
        }
        else
        {
            newpath = string.Format("{0}/{1}/{2}", path, bundleName, assetName);
        }

        return Resources.Load(newpath);
    }
    
    /// <summary>
    /// Returns the asset stored by a finished request; only requests whose LoadAsset reached its
    /// end are in pool, so the load must have completed first.
    /// </summary>
    public Object this[string key]
    {
        get
        {
            if (!pool.ContainsKey(key))
            {
                TeldatiaDebug.LogError("The key[" + key + "] doesn't exist.");
            }

            return pool[key].asset;
        }
    }
    
    

    public override void removeSelfModule(){}

    /// <summary>
    /// Unity runs this as a coroutine: it loads the table bundle, reads its AssetRow text asset,
    /// unloads the bundle while keeping the text, and indexes the rows by AssetID.
    /// </summary>
    IEnumerator Start()
    {
        isTableFinish = false;
        TextAsset mTextAsset = null;

        string path = GetLocalPath(AssetTable);
        
        WWW www = new WWW(path);
        yield return www;

        if (www.error != null)
        {
            TeldatiaDebug.LogError("Cann't find AssetTable.");
        }
        else
        {
            mTextAsset = www.assetBundle.Load(AssetTable) as TextAsset;
            www.assetBundle.Unload(false);
        }

        var rows = TeldatiaTextParser.Parse<AssetRow>(mTextAsset.text);
        table = new Dictionary<string, AssetRow>();

        foreach (AssetRow row in rows)
        {
            // Dictionary.Add throws on a duplicate key, so each AssetID must appear only once in
            // the table.
            table.Add(row.AssetID, row);
        }

        yield return null;
        isTableFinish = true;
    }

    

    public bool TableReadFinish()
    {
        return isTableFinish;
    }
    

    public TeldatiaWWW Load(string assetId, System.Action<TeldatiaWWW> callback = null, bool isOnlyLoadAssetBundle = false)
    {
        // A request for the same ID still in works is reused and the new callback is chained onto
        // it, so the asset is fetched once; the reused request keeps the isOnlyLoadAssetBundle
        // value it was first given.
        var result = from w in works
                     where w.assetId == assetId
                     select w;
        if (result.Count() > 0)
        {
            var w = result.First();
            if (callback != null)
            {
                if (w.callback == null)
                    w.callback = callback;
                else
                    w.callback += callback;
            }
            return w;
        }
        var result2 = new TeldatiaWWW()
        {
            teldatiaAssetModule = this,
            assetId = assetId,
            callback = callback,
            isOnlyLoadAssetBundle = isOnlyLoadAssetBundle,
        };

        works.Add(result2);

        StartCoroutine(result2.LoadAsset());

        return result2;
    }

    

    /// <summary>
    /// Yields until every work in progress has left works. Bundle-only works that return early
    /// leave it as well.
    /// </summary>
    public IEnumerator Wait()
    {
        while (works.Count > 0)
            yield return null;
    }

    /// <summary>
    /// Only a Loaded bundle is released. Unload(false) keeps objects already taken from it, and
    /// removing the dict entry lets a later request open the file again. Entries in other states
    /// stay.
    /// </summary>
    public void Unload(string aid)
    {
        var item = FindAssetRow(aid);

        if (item != null && dict.ContainsKey(item.BundleName))
        {
            var abs = dict[item.BundleName];
            if (abs.state == Loaded)
            {
                abs.assetBundle.Unload(false);
                dict.Remove(item.BundleName);
            }
        }

        
    }

    /// <summary>
    /// Keys are copied first because entries are removed during the loop; entries not in the Loaded
    /// state stay in dict.
    /// </summary>
    public void UnloadAll()
    {
        string[] keys = null;

        if (dict != null)
        {
            keys = dict.Keys.ToArray();
        }

        if (keys != null)
        {
            foreach (string key in keys)
            {
                var abs = dict[key];
                if (abs.state == Loaded)
                {
                    abs.assetBundle.Unload(false);

                    dict.Remove(key);
                }
            }
        }

        Resources.UnloadUnusedAssets();
    }

    public AssetRow FindAssetRow(string aid)
    {
        AssetRow row;
        if (table.TryGetValue(aid, out row))
            return row;
        return null;
    }
    
    public List<TeldatiaWWW> LoadMany(params string[] assetIDs)
    {
        List<string> list = new List<string>();
        foreach (string aid in assetIDs)
        {
            list.Add(aid);
        }

        return LoadMany(list);
    }

    /// <summary>
    /// Each callback removes its request from the returned list, so the list empties as loads
    /// finish, and LoadManyHandle polls for that. LoadAsset yields at least once before calling
    /// back, so every request is in the list before any of them removes itself.
    /// </summary>
    public List<TeldatiaWWW> LoadMany(List<string> assetIDList)
    {
        List<TeldatiaWWW> list = new List<TeldatiaWWW>();

        foreach (string asd in assetIDList)
        {
            list.Add(Load(asd, delegate(TeldatiaWWW www)
            {
                list.Remove(www);
            }));
        }

        return list;
    }

    public void LoadMany(System.Action callback, List<string> assetIDList)
    {
        List<TeldatiaWWW> WWWList = LoadMany(assetIDList);

        TeldatiaThread.Start(LoadManyHandle(WWWList, callback));
    }

    public void LoadMany(System.Action callback, params string[] assetIDList)
    {
        List<TeldatiaWWW> WWWList = LoadMany(assetIDList);

        TeldatiaThread.Start(LoadManyHandle(WWWList, callback));
    }

    /// <summary>
    /// Polls once per frame until every request in WWWList has called back, then runs callback.
    /// </summary>
    IEnumerator LoadManyHandle(List<TeldatiaWWW> WWWList, System.Action callback = null)
    {
        while (WWWList.Count > 0)
        {
            yield return null;
        }

        if (callback != null) callback();
    }

    /// <summary>
    /// 進行物件生產
    /// 並直接丟到指定的地方
    /// </summary>
    /// <param name="assetID">Asset I.</param>
    /// <param name="parent">Parent.</param>
    public GameObject Instantiate(string assetID, Transform parent)
    {
        var script = this[assetID];

        var gameObject = Object.Instantiate(script) as GameObject;
        
        
            
        if (gameObject == null)
        {
            TeldatiaDebug.LogError("The asset[" + assetID + "] doesn't instantiate.");
        }

        // World position, rotation and lossyScale are captured before parenting and then reapplied
        // as local values, so the copy keeps these numbers relative to its new parent.
        var localPosition = gameObject.transform.position;
        var localRotation = gameObject.transform.rotation;
        var localScale = gameObject.transform.lossyScale;

        gameObject.name = assetID;
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = localPosition;
        gameObject.transform.localRotation = localRotation;
        gameObject.transform.localScale = localScale;

        return gameObject;
    }

    /// <summary>
    /// Instantiate用的進階
    /// 規定位置和旋轉都在0,0,0
    /// </summary>
    /// <returns>The in zero.</returns>
    /// <param name="assetID">Asset I.</param>
    /// <param name="parent">Parent.</param>
    public GameObject InstantiateInZero(string assetID, Transform parent)
    {
        var script = this[assetID];
        
        var gameObject = Object.Instantiate(script) as GameObject;
            
        if (gameObject == null)
        {
            TeldatiaDebug.LogError("The asset[" + assetID + "] doesn't instantiate.");
        }
        
        gameObject.name = assetID;
        gameObject.transform.parent = parent;
        
        // Position and rotation are zeroed relative to parent; scale is left as it was after
        // instantiation.
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        
        return gameObject;
    }

    /// <summary>
    /// Null, empty and the string -1 all count as no asset.
    /// </summary>
    public static bool IsValid(string assetID)
    {
        if (string.IsNullOrEmpty(assetID))
            return false;
        if (assetID.Equals("-1"))
            return false;
        return true;
    }

    /// <summary>
    /// Releases every loaded bundle when the module is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        UnloadAll();
    }
    
    public AssetWork NewWork()
    {
        return AssetWork.NewWork(this);
    }
}
