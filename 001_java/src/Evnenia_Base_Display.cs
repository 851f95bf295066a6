/*
 * Base class for screen scripts. SetUpData stores a data center, an attention string and a target
 * GameObject. Helpers then find named children of that target into index-addressed arrays, rewrite
 * TeldatiaUIText content, and swap placeholder objects for prefabs from the asset module, either
 * at once or in coroutines that wait on LoadMany. Asset, audio, GUI and data modules are looked up
 * on first use and cached in private instance fields, so whichever lookup path runs first fills
 * the cache. SetUpData must run before the single-argument FindGameObject or any alias of
 * TargetObject is used.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using Vectrosity;
using System.Linq;

/// <summary>
/// 畫面的 Base 類別
/// </summary>
public class Evnenia_Base_Display
{

	/// <summary>
	/// None is -1, the same value FindGameObject treats as "no slot", so MAX evaluates to 0 here.
	/// </summary>
	public enum eObjName
	{
		None = -1,
		MAX
	}
    /// <summary>
    /// The getter resolves the data center from the GUIModule only when nothing has been set yet,
    /// so a value given to SetUpData takes precedence. A null result is not cached and is looked up
    /// again on the next read.
    /// </summary>
    protected IDataForGUI DC
    {
        get
        {
            if (dataCenter == null)
            {
                // The `as` cast yields null rather than throwing when the module's dataCenter does
                // not implement IDataForGUI.
                dataCenter = ((TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule).dataCenter as IDataForGUI);
            }

            return dataCenter;
        }

        set
        {
            dataCenter = value;
        }
    }

    /// <summary>
    /// Caches the SafeManager instance for SaveFightingIconSuccessFlag and tries to resolve the
    /// asset module up front. Later methods repeat the lookup whenever aam is still null.
    /// </summary>
    public Evnenia_Base_Display()
	{
        safeManagerInstance = SafeManager.Instance;

        if (aam == null)
            aam = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule("TeldatiaAssetModule");
	}

    /// <summary>
    /// Sends the same open or close flag to both global commands; each command is addressed by its
    /// type's full name from ToString.
    /// </summary>
    protected void setPlayInfoAndGlobalButtonOpenOrClose(bool status)
    {
        ExceCommand(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), status);
        ExceCommand(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), status);
    }

    /// <summary>
    /// 設定資料中心、關注資料與目標物件
    /// </summary>
    /// <param name="_dc">資料中心</param>
    /// <param name="_attentionData">關注資料</param>
    /// <param name="_targetObject">目標物件</param>
    protected void SetUpData(object _dc, string _attentionData = "", GameObject _targetObject = null)
    {        
        // A non-null argument that is not IDataForGUI throws InvalidCastException here. A null
        // argument clears the field, so the next read of DC falls back to the GUIModule lookup.
        DC = (IDataForGUI)_dc;
        TargetObject = _targetObject;
        AttentionData = _attentionData;
    }
    #region protected GameObject TargetObject;
    /// <summary>
    /// FindGameObject(ref) and every alias below read or write this one field, so assigning through
    /// any alias changes them all.
    /// </summary>
    protected GameObject TargetObject;
    /// <summary>The target object, under the MonoBehaviour-like names some screens use.</summary>
    protected GameObject gameObject { get { return TargetObject; } set { TargetObject = value; } }
    protected GameObject targetObject { get { return TargetObject; } }
    protected GameObject myGameObject { get { return TargetObject; } }
    protected GameObject m_TargetObject { get { return TargetObject; } set { TargetObject = value; } }
    protected GameObject mTargetObject { get { return TargetObject; } }
    protected Transform aTransform { get { return TargetObject.transform; } }
    static Action<GameObject> targetObjectCallback;
    #endregion
    #region protected string AttentionData = string.Empty;
    protected string AttentionData = string.Empty;
    #endregion
    /// <summary>
    /// The default maps every name to -1, so FindGameObject without an override or delegate stores
    /// nothing and reports each empty slot as missing. Subclasses map child names to slot indices.
    /// </summary>
    protected virtual int GetEnumFromString(string inStr)
    {
        return -1;
    }

    /// <summary>Fills ObjectList from the children of the target object set by SetUpData.</summary>
    protected bool FindGameObject(ref GameObject[] ObjectList)
    {
        return FindGameObject(ref ObjectList, TargetObject);
    }

    /// <summary>
    /// Uses TeldatiaBasePlane as the component to search for, so only objects carrying that
    /// component can fill a slot.
    /// </summary>
    protected bool FindGameObject(ref GameObject[] ObjectList, GameObject targetObject, System.Func<string, int> _GetEnumFromString = null)
    {
        return FindGameObject<TeldatiaBasePlane>(ref ObjectList, targetObject, _GetEnumFromString);
    }

    /// <summary>
    /// Collects every T in the hierarchy, including the root and inactive objects, and stores each
    /// object in the slot its name maps to. When two names map to the same index, the later one
    /// overwrites the earlier. An index outside the array throws. Returns true only if no slot is
    /// null afterwards, and slots filled before the call count as found. Example: a length-2 array
    /// mapping "dummy_L" to 0 and "body" to 1, with only "body" present, logs "0 not found" and
    /// returns false.
    /// </summary>
    protected bool FindGameObject<T>(ref GameObject[] ObjectList, GameObject targetObject, System.Func<string, int> _GetEnumFromString = null) where T : Component
    {
        int index;
        bool returnVal = true;

        T[] obj = targetObject.GetComponentsInChildren<T>(true);
#region foreach (T text in obj)
        foreach (T text in obj)
        {
            index = -1;
            // A delegate passed by the caller takes precedence over the virtual GetEnumFromString.
            if (_GetEnumFromString == null)
            {
                index = GetEnumFromString(text.gameObject.name);
            }
            else
            {
              index = _GetEnumFromString(text.gameObject.name);
            }
            
            if (index != -1)
            {
                ObjectList[index] = text.gameObject;
            }            
        }
        
#endregion
        
        for (int i = 0; i < ObjectList.Length; i++)
        {
            if (ObjectList[i] == null)
            {
                TeldatiaDebug.LogWarning("FindGameObject, " + i + " not found.");
                returnVal = false;
            }
        }
        return returnVal;
    }

    /// <summary>
    /// Builds a rich-text string of the form &lt;color=#HEX&gt;text&lt;/color&gt;, with HEX taken
    /// from ColorConvert.RGBToHex.
    /// </summary>
    protected string GetTextString(string itext, Color icolor)
    {
        return string.Format("<color=#{0}>{1}</color>", ColorConvert.RGBToHex(icolor), itext);
    }

    /// <summary>
    /// Writes the text into the first text member, then calls SetTextColorAndContent to refresh the
    /// display. With isWithShadow, every TeldatiaUIText below obj whose name starts with "shadow",
    /// ignoring case, gets the same text. A null obj is logged and ignored.
    /// </summary>
    protected void ChangeText(string newText, ref GameObject obj, bool isWithShadow = false)//change関数
    {
        #region if (obj == null)
        if (obj == null)
        {
            TeldatiaDebug.LogError(string.Format("ChangeTextObj = null , newText = {0}", newText));
            return;
        }
        #endregion
        TeldatiaUIText createText = obj.GetComponent<TeldatiaUIText>();
        #region if (createText != null)
        if (createText != null)
        {
            // Only textMember[0] changes. Any other members keep their content, and an empty
            // member array throws here.
            createText.GetComponent<TeldatiaUIText>().textMember[0].attentionData = newText;
            createText.SetTextColorAndContent();
        }
        #endregion

        if (isWithShadow)
        {
            TeldatiaUIText[] textList = obj.GetComponentsInChildren<TeldatiaUIText>(true);
            #region foreach (TeldatiaUIText text in textList)
            foreach (TeldatiaUIText text in textList)
            {
                #region if (text.gameObject.name.ToLower().StartsWith("shadow"))
                if (text.gameObject.name.ToLower().StartsWith("shadow"))
                {
                    GameObject Target = text.gameObject;
                    // The recursive call uses the default isWithShadow of false, so it updates
                    // only that shadow object and does not search beneath it again. The local copy
                    // exists because a ref argument needs a variable.
                    ChangeText(newText, ref Target);
                }
                #endregion
            }
            #endregion
        }
    }

    /// <summary>
    /// Assigns the strings to text members in order and refreshes once at the end. More strings
    /// than members throws; fewer strings leave the remaining members unchanged.
    /// </summary>
    protected void ChangeTextList(string[] newTextList, ref GameObject obj)
    {
        TeldatiaUIText createText = obj.GetComponent<TeldatiaUIText>();
#region if (createText != null)
        if (createText != null)
        {

            int index = 0;
#region foreach (string newText in newTextList)
            foreach (string newText in newTextList)
            {
                createText.GetComponent<TeldatiaUIText>().textMember[index].attentionData = newText;
                ++index;
            }
#endregion
            createText.SetTextColorAndContent();
        }
#endregion
    }

    /// <summary>
    /// 用Asset tool 建置的圖片ID進行切換
    /// </summary>
    /// <param name="strAssID">工具內的ID</param>
    /// <param name="obj">目標Object</param>
    /// <param name="oldAssID">原本ID</param>
    /// <returns>成功或失敗</returns>
    protected bool ChangeIcon(string strAssID, ref GameObject obj, string oldAssID = "")//change関数
    {
        // Replaces obj with a fresh instance of strAssID only if the asset is in the pool and
        // non-null right after Load is called; otherwise it returns false and leaves obj
        // untouched. ChangeIconCoroutine relies on this by calling it again each frame until it
        // succeeds.
        GameObject tempObj;


        if (aam == null)
        {
            aam = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule("TeldatiaAssetModule");
            if (aam == null)
            {
                TeldatiaDebug.LogError("TeldatiaAssetModule not found.");
            }
        }

        aam.Load(strAssID);

        if (aam.pool.ContainsKey(strAssID) == false)
        {
            return false;
        }

        if (aam[strAssID] == null)
        {
            return false;
        }

        // The instance starts at obj's world position with identity rotation. Parent, name and
        // local scale are then copied, so name-based lookups keep finding the replacement; obj's
        // rotation is not carried over.
        tempObj = UnityEngine.Object.Instantiate(aam[strAssID], obj.transform.position, Quaternion.identity) as GameObject;

        if (tempObj != null)
        {
            // Assigning transform.parent keeps the world position set at instantiation.
            tempObj.transform.parent = obj.transform.parent;
            tempObj.transform.name = obj.transform.name;
            tempObj.transform.localScale = obj.transform.localScale;

            // Unity's Destroy takes effect at the end of the frame. Because obj is passed by ref,
            // the caller's variable already points at the new object.
            UnityEngine.Object.Destroy(obj);


            obj = tempObj;

            // The previous asset is unloaded only after a successful swap. The empty default skips
            // unloading.
            if (oldAssID != string.Empty)
            {
                aam.Unload(oldAssID);
            }

            return true;
        }

        return false;
    }

    protected void ChangeIconWithCoroutine(string strAssID, GameObject obj, System.Action<GameObject> callBackLogic = null, string oldAssID = "")
    {
        // A null callback becomes a no-op, so the coroutine can call it without checking.
        callBackLogic = callBackLogic == null ? (returnObj) =>
        {
        } : callBackLogic;

        TeldatiaThread.Start(ChangeIconCoroutine(strAssID, obj, callBackLogic, oldAssID));
    }

    /// <summary>
    /// Each pass retries ChangeIcon. On success it passes the new object to the callback and ends;
    /// otherwise it waits one frame and tries again for as long as the enumerator keeps being run.
    /// </summary>
    private IEnumerator ChangeIconCoroutine(string strAssID, GameObject obj, System.Action<GameObject> callBackLogic, string oldAssID)
    {
        while (true)
        {
            if (ChangeIcon(strAssID, ref obj, oldAssID))
            {
                callBackLogic(obj);
                yield break;
            }
            yield return null;

            if (this == null)
                yield break;
        }
    }

    /// <summary>
    /// Unlike ChangeIcon, this only requests a load when the asset is missing and returns false for
    /// that call, so the caller must try again later. On success the new object sits at the
    /// parent's position as its child, and nothing is destroyed. newObject is null on every false
    /// return.
    /// </summary>
    protected bool AddIconWithParent(string strAssID, GameObject parentObject, out GameObject newObject)
    {
        newObject = null;
        if (aam == null)
        {
            aam = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule("TeldatiaAssetModule");
            if (aam == null)
            {
                return false;
            }
        }

        if (aam.pool.ContainsKey(strAssID) == false)
        {
            aam.Load(strAssID);
            return false;
        }

        newObject = UnityEngine.Object.Instantiate(aam[strAssID], parentObject.transform.position, Quaternion.identity) as GameObject;

        if (newObject != null)
        {
            newObject.transform.parent = parentObject.transform;
            return true;
        }

        return false;
    }

    protected bool ChangeIconWithAssetId(string newAssetId, ref string oldAssetId, ref GameObject obj)
    {
        // Identical IDs count as success with no work done, which keeps repeated refreshes cheap.
        if (newAssetId == oldAssetId)
        {
            return true;
        }

        // ChangeIcon is called without an old ID, so the previous asset is not unloaded here.
        // oldAssetId is updated only on success, so a failed call can simply be repeated.
        if (ChangeIcon(newAssetId, ref obj))
        {
            oldAssetId = newAssetId;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Coroutine that loads all IDs together, then replaces objectList[i] with an instance of
    /// strAssIDList[i]. The two arrays are parallel, and the ID array must be at least as long as
    /// the object array. Null entries are only logged at first; when the loop reaches one, the
    /// NullReferenceException is caught as a warning, which stops the remaining replacements and
    /// skips the callback.
    /// </summary>
    protected IEnumerator ChangeIconList(string[] strAssIDList, GameObject[] objectList, bool isSameTransform = false, System.Action callbackEvent = null, bool isSamePrefabPosRot = false)
    {
        for (int i = 0; i < objectList.Length; ++i)
        {
            if (objectList[i] == null)
            {
                Debug.LogError("Evnenia_Base_Display , ChangeIconList 's objectList[i] == null ");
            }
        }

        if (aam == null)
        {
            aam = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule("TeldatiaAssetModule");
        }
        
        List<TeldatiaAssetModule.TeldatiaWWW> loader = aam.LoadMany(strAssIDList);

        // Polled once per frame; the wait ends only when the list returned by LoadMany has become
        // empty.
        while (loader.Count > 0)
            yield return null;


        try
        {
            for (int i = 0; i < objectList.Length; ++i)
            {
                if (aam.pool.ContainsKey(strAssIDList[i]) == true)
                {
                    if (aam[strAssIDList[i]] != null)
                    {
                        GameObject obj = objectList[i];

                        // With isSamePrefabPosRot, the instance goes under the placeholder's
                        // parent but keeps the prefab's own local position, rotation and scale.
                        if (isSamePrefabPosRot)
                        {
                            GameObject tempPartnerIcon = UnityEngine.Object.Instantiate(aam[strAssIDList[i]]) as GameObject;
                            if (tempPartnerIcon != null)
                            {
                                tempPartnerIcon.transform.parent = obj.transform.parent;
                                tempPartnerIcon.transform.name = obj.transform.name;
                                tempPartnerIcon.transform.localPosition = (aam[strAssIDList[i]] as GameObject).transform.localPosition;
                                tempPartnerIcon.transform.localRotation = (aam[strAssIDList[i]] as GameObject).transform.localRotation;
                                tempPartnerIcon.transform.localScale = (aam[strAssIDList[i]] as GameObject).transform.localScale;

                                UnityEngine.Object.Destroy(obj);

                                objectList[i] = tempPartnerIcon;
                            }
                        }
                        else
                        {
                            // When isSameTransform is set, the instance is created with x equal to
                            // int.MaxValue (2147483647 as a float), then given the placeholder's
                            // world position, rotation and scale after reparenting. Otherwise only
                            // the placeholder's position is used, with identity rotation and the
                            // prefab's scale.
                            float x = isSameTransform ? int.MaxValue : obj.transform.position.x;
                            Vector3 pos = new Vector3(x, obj.transform.position.y, obj.transform.position.z);
                            GameObject tempPartnerIcon = UnityEngine.Object.Instantiate(aam[strAssIDList[i]], pos, Quaternion.identity) as GameObject;
                            if (tempPartnerIcon != null)
                            {
                                tempPartnerIcon.transform.parent = obj.transform.parent;

                                if (isSameTransform)
                                {
                                    tempPartnerIcon.transform.position = obj.transform.position;
                                    tempPartnerIcon.transform.rotation = obj.transform.rotation;
                                    tempPartnerIcon.transform.localScale = obj.transform.localScale;
                                }

                                tempPartnerIcon.transform.name = obj.transform.name;

                                UnityEngine.Object.Destroy(obj);

                                objectList[i] = tempPartnerIcon;
                            }
                        }
                    }
                    else
                    {
                        TeldatiaDebug.LogError("ChangeIconList, Instantiate error " + strAssIDList[i].ToString());
                    }
                }
                else
                {
                    TeldatiaDebug.LogError("ChangeIconList, AssetTable does not contain " + strAssIDList[i].ToString());
                }
            }

            // Runs only when every entry has been processed without an exception.
            if (callbackEvent != null)
            {
                callbackEvent();
            }
        }
        catch (System.NullReferenceException ex)
        {
            TeldatiaDebug.LogWarning(ex);
        }
        catch (MissingReferenceException ex)
        {
            TeldatiaDebug.LogWarning(ex);
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Returns true both when the asset is already pooled and when a load has merely been
    /// requested, so true does not mean the asset is ready. It returns false only when no asset
    /// module can be found.
    /// </summary>
    protected bool LoadDefaultAsset(string strAssID)
    {
        if (aam == null)
        {            
            aam = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule("TeldatiaAssetModule");
            if (aam == null)
            {
                return false;
            }
        }
        if (aam.pool.ContainsKey(strAssID))
        {
            return true;
        }
        aam.Load(strAssID);
        return true;
    }
    /// <summary>
    /// Uses the cached aam field directly and does not look it up.
    /// </summary>
    protected void RemoveAssetId(string assetID)
    {
        aam.Unload(assetID);
    }

    /// <summary>
    /// Both LoadMany overloads go through the assetModule property, which resolves the module from
    /// TeldatiaGUIManager into the same aam cache.
    /// </summary>
    protected void LoadMany(System.Action callback, System.Collections.Generic.List<string> assetIDList)
    {
        assetModule.LoadMany(callback, assetIDList);
    }

    protected void LoadMany(System.Action callback, params string[] assetIDList)
    {
        assetModule.LoadMany(callback, assetIDList);
    }

    /// <summary>
    /// Returns null for an ID that is not in the pool, without starting a load.
    /// </summary>
    protected UnityEngine.Object GetAsset(string AssetID)
    {
        if (assetModule.pool.ContainsKey(AssetID))
        {
            return assetModule[AssetID];
        }

        return null;
    }

    /// <summary>
    /// Creates the instance at once when the asset is already pooled; otherwise it loads first and
    /// creates the instance in the completion callback. isSameTransform chooses InstantiateInZero
    /// over Instantiate. getNewObject, when given, receives the created object.
    /// </summary>
    protected void InstantiateWithParent(string assetID, Transform parent, bool isSameTransform = false, Action<GameObject> getNewObject = null)
    {
        Action loadFinish = () =>
        {
            // Checked again because the load callback can run without the asset having reached the
            // pool; in that case an error is logged and getNewObject is not called.
            if (assetModule.pool.ContainsKey(assetID))
            {
                GameObject newGameObj;
                if (isSameTransform)
                {
                    newGameObj = assetModule.InstantiateInZero(assetID, parent);
                }
                else
                {
                    newGameObj = assetModule.Instantiate(assetID, parent);
                }

                if (getNewObject != null)
                    getNewObject(newGameObj);
            }
            else
            {
                TeldatiaDebug.LogError("InstantiateWithParent, AssetTable does not contain :" + assetID);
            }
        };

        if (assetModule.pool.ContainsKey(assetID))
        {
            loadFinish();
        }
        else
        {
            LoadMany(loadFinish, assetID);
        }
    }

    protected bool IsValidAssetID(string assetID)
    {
        return TeldatiaAssetModule.IsValid(assetID);
    }

    /// <summary>
    /// Increments a counter stored under saveItem. A missing key starts from 0, so the first call
    /// stores 1. A stored value that is not a boxed int throws InvalidCastException.
    /// </summary>
    protected virtual void SaveFightingIconSuccessFlag(string saveItem)//change関数
	{
		int number = 0;
		
		if (safeManagerInstance.ContainsKey(saveItem))
			number = (int)safeManagerInstance.Get(saveItem);
		
		++number;
		
		safeManagerInstance.Set(saveItem, number);	
	}
	
    /// <summary>
    /// Only one module is cached per instance. After the first call, any T is served by casting
    /// that cached module, which throws InvalidCastException when it is not a T.
    /// </summary>
    protected T GetGUIModule<T>() where T : GUIBaseModule
    {
        if (GUIModule != null)
            return (T)GUIModule;

        GUIModule = AddGUIModule<T>();
		return (T)GUIModule;
	}

   /// <summary>
   /// Returns an existing module of type T. Otherwise it adds one through the GUICommandModule,
   /// creating that command module first if it is absent.
   /// </summary>
   protected T AddGUIModule<T>() where T : GUIBaseModule
    {
        T m_UI = (T)TeldatiaModuleManager.Instance.FindModule<T>();
        
        if (m_UI == null)
        {
            GUICommandModule m_UIMan = TeldatiaModuleManager.Instance.FindModule<GUICommandModule>() as GUICommandModule;
            
            if (m_UIMan == null) 
                m_UIMan = TeldatiaModuleManager.Instance.AddModule<GUICommandModule>();
            
            m_UI = (T)m_UIMan.AddUIModule<T>();
        }

        return m_UI;
	}

	/// <summary>
	/// Returns the existing component of type T or adds a new one; a null object yields null.
	/// </summary>
	protected T AddComponent<T>(GameObject Object) where T : Component//change関数
	{
		if(Object == null)
			return null;

		T component = Object.GetComponent<T> ();
		if (component == null) 
			component = Object.AddComponent<T> ();

		return component;
	}

	/// <summary>
	/// Returns -1 with a warning when the data center has no such item, which keeps a missing item
	/// distinct from an amount of 0.
	/// </summary>
	protected int GetItemAmount(int iItemID)//change関数
	{
        Item item = DC.GetItem(iItemID);
        if (item != null)
        {
            return item.amount;
        }

        TeldatiaDebug.LogWarning(string.Format("The item(item ID = {0}) isn't exist.", iItemID));
        return -1;
	}

	//call from self base UI activity and send message to guicommand
	public void ExceCommand(string command, params object[] eParams) //change関数
	{
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(command, eParams);
	}

    /// <summary>
    /// Resolves through TeldatiaGUIManager, whereas other methods use FindModule. Both paths share
    /// aam, so whichever runs first is reused.
    /// </summary>
    private ITeldatiaAssetModule assetModule
    {
        get
        {
            if (aam == null)
                return aam = TeldatiaGUIManager.Instance.GetAssetModule();
            else
                return aam;
        }
    }

    /// <summary>
    /// Cached in am on first use; PlaySE, StopSE, PlayBGM and StopBGM all forward to this module.
    /// </summary>
    private IAudioModule audioModule
    {
        get
        {
            if (am == null)
                return am = TeldatiaGUIManager.Instance.GetAudioModule();
            else
                return am;
        }
    }

    protected void PlaySE(string strAssID)
    {
        audioModule.PlaySE(strAssID);
    }

    protected void StopSE()
    {
        audioModule.StopSE();
    }

    protected void PlayBGM(string strAssID)
    {
        audioModule.PlayBGM(strAssID);
    }

    protected void StopBGM()
    {
        audioModule.StopBGM();
    }

	/// <summary>
	/// Set once in the constructor and used only for the counters in SaveFightingIconSuccessFlag.
	/// </summary>
	private ISafeModule safeManagerInstance;
	private ITeldatiaAssetModule aam;
    private IAudioModule am;
    private GUIBaseModule GUIModule;
    private IDataForGUI dataCenter;
    /// <summary>
    /// Maps quality E to A onto text colour entries; any value not listed falls back to the same
    /// entry as E.
    /// </summary>
    public static eGameText GetEquipQualityColor(eEquipQuality iQuality)
    {
        switch (iQuality)
        {
            case eEquipQuality.E:
                return eGameText.COLOR_WRITE;
            case eEquipQuality.D:
                return eGameText.COLOR_GREEN3;
            case eEquipQuality.C:
                return eGameText.COLOR_BULE2;
            case eEquipQuality.B:
                return eGameText.COLOR_PURPLE3;
            case eEquipQuality.A:
                return eGameText.COLOR_YELLOW;
            default:
                return eGameText.COLOR_WRITE;
        }
    }
    /// <summary>
    /// Coroutine that gathers the IDs that are neither empty nor "-1", loads them together and
    /// waits. It then replaces iPartnerTarget with the partner instance, copying position,
    /// rotation, scale and name. Next it attaches the weapon, and the effect under the weapon, at a
    /// dummy node and applies the body texture. resultAction runs only when the partner asset is
    /// non-null; if instantiation yields no GameObject, it receives the original target.
    /// </summary>
    public IEnumerator CreatePartner(GameObject iPartnerTarget, string iPartnerAssId, DollSettingData dollSetting, string iWeaponAssId, string iWeaponVFX, string iBodyTexture, System.Action<GameObject> resultAction = null)
    {
        ArrayList _tempList = new ArrayList();
        if (iPartnerAssId != string.Empty && iPartnerAssId != "-1")
        {
            _tempList.Add(iPartnerAssId);
        }
        if (iWeaponAssId != string.Empty && iWeaponAssId != "-1")
        {
            _tempList.Add(iWeaponAssId);
        }
        if (iWeaponVFX != string.Empty && iWeaponVFX != "-1")
        {
            _tempList.Add(iWeaponVFX);
        }
        if (iBodyTexture != string.Empty && iBodyTexture != "-1")
        {
            _tempList.Add(iBodyTexture);
        }
        // The ArrayList only ever holds strings, so the typed ToArray cast succeeds.
        string[] strAssIDList = (string[])_tempList.ToArray(typeof(string));

        ITeldatiaAssetModule _AssetModule = assetModule;
        List<TeldatiaAssetModule.TeldatiaWWW> loader = _AssetModule.LoadMany(strAssIDList);

        while (loader.Count > 0)
            yield return null;

        if (iPartnerAssId != string.Empty && iPartnerAssId != "-1")
        {
            if (_AssetModule[iPartnerAssId] != null)
            {
                GameObject obj = iPartnerTarget;

                GameObject tempPartnerIcon = UnityEngine.Object.Instantiate(_AssetModule[iPartnerAssId], obj.transform.position, Quaternion.identity) as GameObject;

                if (tempPartnerIcon != null)
                {
                    tempPartnerIcon.transform.parent = obj.transform.parent;
                    tempPartnerIcon.transform.rotation = obj.transform.rotation;
                    tempPartnerIcon.transform.localScale = obj.transform.localScale;
                    tempPartnerIcon.transform.name = obj.transform.name;

                    UnityEngine.Object.Destroy(obj);

                    iPartnerTarget = tempPartnerIcon;

                    // Slot 0 receives the weapon anchor and slot 1 the "body" node. A dummyL other
                    // than "-1" selects "dummy_L" before dummyR is considered. When both are "-1",
                    // nothing matches, so both slots stay null and the weapon and texture steps
                    // are skipped. The warnings and false return of FindGameObject are ignored
                    // here.
                    GameObject[] FindObj = new GameObject[2];
                    FindGameObject<Transform>(ref FindObj, iPartnerTarget, (string inStr) =>
                    {
                        if (dollSetting.dummyL != "-1")
                        {
                            if (inStr == "dummy_L") return 0;
                            if (inStr == "body") return 1;
                            return -1;
                        }
                        else if(dollSetting.dummyR != "-1")
                        {
                            if (inStr == "dummy_R") return 0;
                            if (inStr == "body") return 1;
                            return -1;
                        }
                        else
                            return -1;
                    });

                    if (iWeaponAssId != string.Empty && iWeaponAssId != "-1" && _AssetModule[iWeaponAssId] != null && FindObj[0] != null)
                    {
                        // The weapon is created under the dummy node, and the effect is created
                        // under the weapon so that it follows it.
                        GameObject weaponObj = _AssetModule.Instantiate(iWeaponAssId, FindObj[0].transform);
                        if (iWeaponVFX != string.Empty && iWeaponVFX != "-1" && _AssetModule[iWeaponVFX] != null)
                        {
                            _AssetModule.Instantiate(iWeaponVFX, weaponObj.transform);
                        }
                    }


                    // FindObj[1] serves only as a check that a "body" node exists. The texture
                    // then goes onto every transform named "body" that FindTransforms returns.
                    // Reading Renderer.material gives each renderer its own material instance, so
                    // objects sharing the original material are not affected.
                    if (iBodyTexture != string.Empty && iBodyTexture != "-1" && _AssetModule[iBodyTexture] != null && FindObj[1] != null)
                    {
                        Texture armorTexture = _AssetModule[iBodyTexture] as Texture;

                        var bodies = TransformExtension.FindTransforms(iPartnerTarget.transform, "body");

                        foreach (Transform t in bodies)
                        {
                            t.GetComponent<Renderer>().material.mainTexture = armorTexture; 
                        }                            
                    }
                }

                if (resultAction != null)
                    resultAction(iPartnerTarget);
            }
        }
    }

    /// <summary>
    /// Static form of ChangeIconList without the prefab-local option or the up-front null logging.
    /// It resolves the asset module from TeldatiaGUIManager on each call and catches only
    /// null-reference and missing-reference exceptions.
    /// </summary>
    public static IEnumerator ChangeIconListForGameObject(string[] strAssIDList, GameObject[] objectList, bool isSameTransform = false, System.Action callbackEvent = null)
    {
        ITeldatiaAssetModule mAssetModule = null;
        if(mAssetModule == null)
        {
            mAssetModule = TeldatiaGUIManager.Instance.GetAssetModule();
        }

        

        List<TeldatiaAssetModule.TeldatiaWWW> loader = mAssetModule.LoadMany(strAssIDList);

        while (loader.Count > 0)
            yield return null;

        try
        {
            for (int i = 0; i < objectList.Length; ++i)
            {
                if (mAssetModule.pool.ContainsKey(strAssIDList[i]) == true)
                {
                    if (mAssetModule[strAssIDList[i]] != null)
                    {
                        GameObject obj = objectList[i];

                        // Same positioning rule as ChangeIconList: int.MaxValue for x when
                        // isSameTransform is set, then the placeholder's position, rotation and
                        // scale are copied after reparenting.
                        float x = isSameTransform ? int.MaxValue : obj.transform.position.x;
                        Vector3 pos = new Vector3(x, obj.transform.position.y, obj.transform.position.z);
                        GameObject tempPartnerIcon = UnityEngine.Object.Instantiate(mAssetModule[strAssIDList[i]], pos, Quaternion.identity) as GameObject;

                        if (tempPartnerIcon != null)
                        {
                            tempPartnerIcon.transform.parent = obj.transform.parent;

                            if (isSameTransform)
                            {
                                tempPartnerIcon.transform.position = obj.transform.position;
                                tempPartnerIcon.transform.rotation = obj.transform.rotation;
                                tempPartnerIcon.transform.localScale = obj.transform.localScale;
                            }

                            tempPartnerIcon.transform.name = obj.transform.name;

                            UnityEngine.Object.Destroy(obj);

                            objectList[i] = tempPartnerIcon;
                        }
                    }
                    else
                    {
                        TeldatiaDebug.LogError("ChangeIconList, Instantiate error " + strAssIDList[i].ToString());
                    }
                }
                else
                {
                    TeldatiaDebug.LogError("ChangeIconList, AssetTable does not contain " + strAssIDList[i].ToString());
                }
            }

            if (callbackEvent != null)
            {
                callbackEvent();
            }
        }
        catch (System.NullReferenceException ex)
        {
            TeldatiaDebug.LogWarning(ex);
        }
        catch (MissingReferenceException ex)
        {
            TeldatiaDebug.LogWarning(ex);
        }
    }

    /// <summary>
    /// Static form of ChangeText that writes only the first text member, with no null guard and no
    /// shadow handling.
    /// </summary>
    public static void ChangeTextForGameObject(GameObject obj, string newText)//change関数
    {
        TeldatiaUIText createText = obj.GetComponent<TeldatiaUIText>();

        if (createText != null)
        {
            createText.GetComponent<TeldatiaUIText>().textMember[0].attentionData = newText;
            createText.SetTextColorAndContent();
        }
    }

}
