/*
 * Reads GUI layout XML from Resources into linked view and layer records, files them under each
 * XML name, and instantiates prefabs from them; a separate helper stacks items at nine anchors of
 * a view. LoadingXml runs SmallXmlParser with TeldatiaGUIXmlParser, whose callbacks fill the
 * shared static working tables through the singleton. SortViewHash then links children to parents,
 * and AddXml files the working view table and swaps in empty ones. InstantiateGUI reads a filed
 * view and builds GameObjects recursively. For layout, ReSetLayers must run before SetLayerPos,
 * which offsets each item by those already placed at its anchor.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All tables are static, so every instance, including the lazily created Instance, shares one
/// state.
/// </summary>
public class TeldatiaViewTool
{
    //單例模式
    private static TeldatiaViewTool _Instance;
    public static TeldatiaViewTool Instance
    {
        get
        {
            if (_Instance == null) _Instance = new TeldatiaViewTool();
            return _Instance;
        }
    }
    //解析xml在scene物件用

    //要被存取所有xml的總Hashtable
    [SerializeField]
    private static Hashtable XmlHash = new Hashtable();
    /// <summary>
    /// Set by AddXml to the XML filed last; the parser passes it to GetView, which ignores it when
    /// isXmlParser is true.
    /// </summary>
    private static string NowWorkXmlName = string.Empty;


    //要被存取所有xml裡面的View的Hashtable
    [SerializeField]
    private static Hashtable ViewHash = new Hashtable();
    //要被存取在View裡面存放Layer的Hashtable
    [SerializeField]
    private static Hashtable LayerHash = new Hashtable();
    //Layer的總List
    private static ArrayList LayerList = new ArrayList();

    //把所有Xml合再一起
    public void AddXml(String xmlName, Hashtable viewHash)
    {
        // An existing entry is dropped first so Hashtable.Add does not throw on a duplicate key;
        // filing a name again replaces its table.
        if (XmlHash.Contains(xmlName)) XmlHash.Remove(xmlName);
        XmlHash.Add(xmlName, viewHash);
        // The static fields are replaced, not cleared, so viewHash stays intact when it is the
        // current ViewHash, as LoadingXml passes it, and the next parse starts from empty tables.
        ClearView_LayerHash();
        NowWorkXmlName = xmlName;
    }
    /// <summary>
    /// Stores the table like AddXml but leaves the working tables and NowWorkXmlName untouched.
    /// </summary>
    public void ReplaceXml(String xmlName, Hashtable xmlHash)
    {
        if (XmlHash.Contains(xmlName))
            XmlHash[xmlName] = xmlHash;
        else
            XmlHash.Add(xmlName, xmlHash);
    }
    public void RemoveXml(String xmlName)
    {
        if (XmlHash.Contains(xmlName))
            XmlHash.Remove(xmlName);
    }
    public void ClearXmlHash()
    {
        // Drops every filed XML; the working view and layer tables are left as they are.
        XmlHash = new Hashtable();
    }

    //拿到所有View
    public Hashtable GetViewHash(String xmlName)
    {
        // Returns null for an XML name never filed, and GetViewList passes that null on.
        if (XmlHash.Contains(xmlName))
        {
            return XmlHash[xmlName] as Hashtable;
        }

        return null;
    }

    //拿到目前正在編輯的XmlName
    public String GetNowWorkingXmlName()
    {
        return NowWorkXmlName;
    }

    //增加View
    public void AddView(String viewName, ViewBase viewBase)
    {
        // A repeated view name replaces the earlier record, so only the last View element with
        // that name stays in the working table.
        if (ViewHash.Contains(viewName)) ViewHash.Remove(viewName);
        ViewHash.Add(viewName, viewBase);
    }
    //取得View
    public ViewBase GetView(String xmlName, String viewName, Boolean isXmlParser = false)
    {
        // The parser sets isXmlParser so the lookup hits the working ViewHash of the XML being
        // parsed, ignoring xmlName; otherwise the view comes from a filed XML, and an unknown view
        // name yields null because the Hashtable indexer returns null for a missing key.
        if (isXmlParser)
            return (ViewBase)ViewHash[viewName];
	      else if(XmlHash.Contains(xmlName))
        {
            return (ViewBase)((Hashtable)XmlHash[xmlName])[viewName];
        }
        return null;
    }

    public bool GetXmlisAble(String xmlName)
    {
        return XmlHash.Contains(xmlName);
    }

    //刪除View
    public void RemoveView(String viewName)
    {
        if (ViewHash.Contains(viewName)) ViewHash.Remove(viewName);
    }
    //替換View
    public void ReplaceView(String viewName, ViewBase viewBase)
    {
        // The parser writes back a record it has just fetched, so the key normally exists and the
        // same object is stored again.
        if (ViewHash.Contains(viewName))
            ViewHash[viewName] = viewBase;
        else
            ViewHash.Add(viewName, viewBase);
    }

    //清除所有View和Layer
    public void ClearView_LayerHash()
    {
        // New objects are assigned rather than cleared, so tables already filed in XmlHash keep
        // their contents.
        LayerList = new ArrayList();
        LayerHash = new Hashtable();
        ViewHash = new Hashtable();
    }

    //依照父子關係sort
    public void SortViewHash()
    {
        // Layers are linked first, in LayerList order, which is the order their Layer elements
        // were parsed; each call appends, so running it twice on the same tables links every child
        // twice.
        foreach (LayerBase layerHashTemp in LayerList)
        {
            // A layer read outside any View has an empty fatherView and stays unlinked.
            if (layerHashTemp.fatherView == String.Empty) continue;

            // A fatherView naming no view in ViewHash gives null here, and the Add then throws a
            // NullReferenceException.
            ViewBase viewHashTemp = (ViewBase)ViewHash[layerHashTemp.fatherView];
            viewHashTemp.layerArray.Add(layerHashTemp);
        }

        // Views are linked in Hashtable enumeration order, which does not follow the XML, so
        // sibling order in viewArray is not document order.
        foreach (DictionaryEntry viewForTemp in ViewHash)
        {
            ViewBase viewBase = (ViewBase)viewForTemp.Value;
            if (viewBase.fatherView == String.Empty) continue;

            ViewBase viewTemp = (ViewBase)ViewHash[viewBase.fatherView];

            viewTemp.viewArray.Add(viewBase);
        }
    }

    public ArrayList GetViewList(String xmlName)
    {
        Hashtable viewHashTemp = this.GetViewHash(xmlName);
        if (viewHashTemp != null)
        {
            //穿一個ArrayList進去
            ArrayList viewList = new ArrayList();

            foreach (DictionaryEntry DatForTemp in viewHashTemp)
            {
                // Each entry joins the XML name and view name with " + ", e.g. "Main + Title";
                // order follows Hashtable enumeration.
                viewList.Add(xmlName + " + " + (String)DatForTemp.Key);
            }
            return viewList;
        }
        return null;
    }

    //增加Layer
    public void AddLayer(String layerName, LayerBase layerBase)
    {
        // The list is appended even when the name is already in LayerHash, so it can hold several
        // layers with one name while the hash keeps only the last; SortViewHash links each list
        // entry that has a parent.
        LayerList.Add(layerBase);
        if (LayerHash.Contains(layerName)) LayerHash.Remove(layerName);
        LayerHash.Add(layerName, layerBase);
    }
    //取得Layer
    public LayerBase GetLayer(String layerName)
    {
        return (LayerBase)LayerHash[layerName];
    }
    //刪除Layer
    public void RemoveLayer(String layerName)
    {
        // Only the hash entry goes; the layer stays in LayerList and SortViewHash still links it.
        if (LayerHash.Contains(layerName)) LayerHash.Remove(layerName);
    }
    //替換Layer
    public void ReplaceLayer(String layerName, LayerBase layerBase)
    {
        // For a known name the hash entry is replaced and the path is copied onto each LayerList
        // entry with the same layerName: two Layer elements named "Icon" and one LayerPath for
        // "Icon" give both list objects that layerPath. An unknown name is added to both the hash
        // and the list.
        if (LayerHash.Contains(layerName))
        {
            LayerHash[layerName] = layerBase;

            for (int Count = 0; Count < LayerList.Count; Count++)
            {
                if ((LayerList[Count] as LayerBase).layerName == layerBase.layerName)
                {
                    (LayerList[Count] as LayerBase).layerPath = layerBase.layerPath;
                }
            }
        }
        else
        {
            LayerHash.Add(layerName, layerBase);
            LayerList.Add(layerBase);
        }
    }

    //轉化XmlAsset
    public TextAsset LoadingXmlOnProject(string _xmlFilename)
    {
        string AssetPath = "TeldatiaGUI/Prefabs/";//在Resource底下的Xml路徑

        // The asset sits in a folder named after the file, for example
        // "TeldatiaGUI/Prefabs/Main/Main".
        if (Resources.Load(AssetPath + _xmlFilename + "/" + _xmlFilename, typeof(TextAsset)))
            return Resources.Load(AssetPath + _xmlFilename + "/" + _xmlFilename, typeof(TextAsset)) as TextAsset;

        // Null tells LoadingXml the asset is missing.
        return null;
    }

    //把Xml解析成Hash
    public bool LoadingXml(String xmlName)
    {
        //轉化XmlAsset
        TextAsset _temp = TeldatiaViewTool.Instance.LoadingXmlOnProject(xmlName);

        if (_temp != null)
        {
            // This runs only after the asset is found, so a failed load leaves the GUI manager's
            // tables as they were.
            TeldatiaGUIManager.Instance.ClearOnGameViewHash();

            StringReader stringReader = new StringReader(_temp.text);

            TeldatiaGUIXmlParser Parser = new TeldatiaGUIXmlParser();
            Mono.Xml.SmallXmlParser smallXmlParse = new Mono.Xml.SmallXmlParser();

            //解析xml
            smallXmlParse.Parse(stringReader, Parser);
            // Linking runs after the whole document is read, once every view and layer record
            // exists in the working tables.
            Instance.SortViewHash();


            // Files the working ViewHash object itself; AddXml then swaps in new working tables,
            // so this object becomes the XML's stored view table and the layers live on only in
            // their views' layerArray.
            AddXml(xmlName, ViewHash);
            return true;
        }
        else
        {
            // On failure XmlHash and the working tables are unchanged and false is returned.
            TeldatiaGUIManager.Instance.ShowEditorDialog("It Can'nt Find This Xml", "Check XML Name is apper or scene be save", "press");
            return false;
        }
    }

    //依照指定的View Instantiate出GUI
    public GameObject InstantiateGUI(string xmlName, string viewName)
    {
        // Reads from filed XML only, so LoadingXml or AddXml must have run for xmlName first; an
        // unknown view logs and returns null.
        if (GetView(xmlName, viewName) != null)
        {
            ViewBase startView = this.GetView(xmlName, viewName);
            return InstantiateView(startView);
        }
        else
        {
            TeldatiaDebug.Log("Null");
        }
        return null;
    }
    /// <summary>
    /// Builds targetView's prefab, parents it under _tempObject when given, applies the XML data,
    /// then recurses into child views and layers with the new object as their parent; returns the
    /// clone built for targetView.
    /// </summary>
    GameObject InstantiateView(ViewBase targetView, GameObject _tempObject = null)
    {
        //讀取View的Prefab
        GameObject viewPrefab = Resources.Load(targetView.viewPath) as GameObject;
        GameObject viewClone = null;

        //如果不是NULL 就Instantiate出物件
        if (viewPrefab != null)
        {
            viewClone = (GameObject)UnityEngine.Object.Instantiate(viewPrefab, viewPrefab.transform.position, Quaternion.identity);
            // Naming the clone after the prefab drops Unity's "(Clone)" suffix;
            // AddTeldatiaViewBase may rename it again.
            viewClone.transform.name = viewPrefab.transform.name;

            if (_tempObject != null)
            {
                // Scale and world position are captured before parenting and reapplied afterwards,
                // so the prefab's world position becomes an offset local to the parent: for an
                // unscaled, unrotated parent at (100,0,0), a prefab at (10,0,0) ends at local
                // (10,0,0), world (110,0,0).
                Vector3 tempScale = viewClone.transform.localScale;
                Vector3 tempTrans = viewClone.transform.position;
                viewClone.transform.parent = _tempObject.transform;
                viewClone.transform.localScale = tempScale;
                viewClone.transform.localPosition = tempTrans;
            }

            //把Xml上的Size、Position Date塞進去
            if (viewClone != null)
            {
                AddTeldatiaViewBase(viewClone, targetView);
            }
        }

        //View上的物件讀取Prefab
        foreach (ViewBase viewBase in targetView.viewArray)
        {
            // When the prefab fails to load, viewClone is null, so child views and layers are
            // created unparented at the scene root and this method returns null.
            InstantiateView(viewBase, viewClone);
        }

        foreach (LayerBase layerBase in targetView.layerArray)
        {
            // Layers are parented after all child views, so they come later in the parent's child
            // order.
            InstantiateLayer(layerBase, viewClone);
        }

        return viewClone;
    }
    /// <summary>
    /// Uses the same prefab and parenting steps as InstantiateView, but no XML data is copied, so a
    /// layer keeps its prefab transform as a local offset; the clone is not returned.
    /// </summary>
    void InstantiateLayer(LayerBase targetLayer, GameObject _tempObject)
    {
        //讀取Layer的Prefab
        GameObject viewPrefab = Resources.Load(targetLayer.layerPath) as GameObject;
        GameObject viewClone = null;

        //如果不是NULL 就Instantiate出物件
        if (viewPrefab != null)
        {
            viewClone = (GameObject)UnityEngine.Object.Instantiate(viewPrefab, viewPrefab.transform.position, Quaternion.identity);
            viewClone.transform.name = viewPrefab.transform.name;

            if (_tempObject != null)
            {
                Vector3 tempScale = viewClone.transform.localScale;
                Vector3 tempTrans = viewClone.transform.position;
                viewClone.transform.parent = _tempObject.transform;
                viewClone.transform.localScale = tempScale;
                viewClone.transform.localPosition = tempTrans;
            }
        }
    }
    void AddTeldatiaViewBase(GameObject targetObject, ViewBase targetData)
    {
        if (targetObject != null)
        {
            // A prefab without a TeldatiaViewBase component is still moved; only the data copy is
            // skipped.
            TeldatiaViewBase avb = targetObject.GetComponent<TeldatiaViewBase>();
            if (avb != null)
            {
                avb.tagName = targetData.tagName;
                avb.xmlName = targetData.xmlName;
                // Setting name on a component renames its GameObject, replacing the prefab name
                // assigned after instantiation.
                avb.name = targetData.viewName;
                avb.width = targetData.viewSize.x;
                avb.height = targetData.viewSize.y;
            }
            // The world position is set after parenting, so the XML value overrides the local
            // offset computed in InstantiateView.
            targetObject.transform.position = targetData.viewPosition;
        }
    }

//排版用

    public void ReSetLayers()
    {
        // Must run before the first SetLayerPos, since the nine lists start null; each call
        // forgets all items placed so far, so stacking starts again at each anchor.
        LowerLefts = new ArrayList();
        LowerCenters = new ArrayList();
        LowerRights = new ArrayList();
                                   
        MiddleLefts = new ArrayList();
        MiddleCenters = new ArrayList();
        MiddleRights = new ArrayList();
                                   
        UpperLefts = new ArrayList();
        UpperCenters = new ArrayList();
        UpperRights = new ArrayList();
    }

    /// <summary>
    /// Views the position.
    /// </summary>
    /// <returns>The position.</returns>
    /// <param name="ViewPos">View position.</param>
    /// <param name="ViewSize">View size.</param>
    /// <param name="_BeSort">Be sort.</param>
    public Vector2 SetLayerPos(Vector3 ViewPos, Vector3 ViewSize, TeldatiaSortBase _BeSort)
    {
        // The view is a rectangle centered on ViewPos with extent ViewSize; each anchor puts the
        // item's center half its size inside the matching edges and adds the stacking offset from
        // Overlapping. A null _BeSort, or an anchor no branch handles, returns (0,0), and z is
        // ignored.
        Single xPos = 0, yPos = 0;

        if (_BeSort != null)
        {
            
            if (_BeSort.Sort_Anchor == TeldatiaAnchor.LowerLeft)
            {
                // The offset is computed before the item joins its list, so the first item at an
                // anchor gets zero offset and later ones stack from it.
                var _Temp = Overlapping(LowerLefts, _BeSort);
                LowerLefts.Add(_BeSort);
                // Example: ViewPos (0,0), ViewSize (100,50) and a first item of size (20,10) give
                // x = 0 - 50 + 10 = -40 and y = 0 - 25 + 5 = -20, touching the view's lower-left
                // corner.
                xPos = ViewPos.x - (ViewSize.x / 2f) + _BeSort.Sort_Size.x / 2f + _Temp.x;
                yPos = ViewPos.y - (ViewSize.y / 2f) + _BeSort.Sort_Size.y / 2f + _Temp.y;
            }
            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.LowerCenter)
            {
                var _Temp = Overlapping(LowerCenters, _BeSort);
       
                LowerCenters.Add(_BeSort);
                // Center anchors take ViewPos.x as is, so the item is horizontally centered before
                // the offset.
                xPos = ViewPos.x + _Temp.x;
                yPos = ViewPos.y - (ViewSize.y / 2f) + _BeSort.Sort_Size.y / 2f + _Temp.y;

            }

            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.LowerRight)
            {
                var _Temp = Overlapping(LowerRights, _BeSort);
             
                LowerRights.Add(_BeSort);
                // Right anchors work back from the right edge by half the item width.
                xPos = ViewPos.x + (ViewSize.x / 2f) - _BeSort.Sort_Size.x / 2f + _Temp.x;
                yPos = ViewPos.y - (ViewSize.y / 2f) + _BeSort.Sort_Size.y / 2f + _Temp.y;
            }


            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.MiddleLeft)
            {
                var _Temp = Overlapping(MiddleLefts, _BeSort);
                             
                MiddleLefts.Add(_BeSort);
                xPos = ViewPos.x - (ViewSize.x / 2f) + _BeSort.Sort_Size.x / 2f + _Temp.x;
                yPos = ViewPos.y + _Temp.y;
            }
            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.MiddleCenter)
            {
                var _Temp = Overlapping(MiddleCenters, _BeSort);
             
                MiddleCenters.Add(_BeSort);
                xPos = ViewPos.x + _Temp.x;
                yPos = ViewPos.y + _Temp.y;
            }
            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.MiddleRight)
            {
                var _Temp = Overlapping(MiddleRights, _BeSort);
             
                MiddleRights.Add(_BeSort);
                xPos = ViewPos.x + (ViewSize.x / 2f) - _BeSort.Sort_Size.x / 2f + _Temp.x;
                yPos = ViewPos.y + _Temp.y;
            }


            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.UpperLeft)
            {
                var _Temp = Overlapping(UpperLefts, _BeSort);
                          
                UpperLefts.Add(_BeSort);
                xPos = ViewPos.x - (ViewSize.x / 2f) + _BeSort.Sort_Size.x / 2f + _Temp.x;
                // Upper anchors work down from the top edge by half the item height.
                yPos = ViewPos.y + (ViewSize.y / 2f) - _BeSort.Sort_Size.y / 2f + _Temp.y;
            }
            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.UpperCenter)
            {
                var _Temp = Overlapping(UpperCenters, _BeSort);
             
                UpperCenters.Add(_BeSort);
                xPos = ViewPos.x + _Temp.x;
                yPos = ViewPos.y + (ViewSize.y / 2f) - _BeSort.Sort_Size.y / 2f + _Temp.y;
            }
            else if (_BeSort.Sort_Anchor == TeldatiaAnchor.UpperRight)
            {
                var _Temp = Overlapping(UpperRights, _BeSort);
             
                UpperRights.Add(_BeSort);
                xPos = ViewPos.x + (ViewSize.x / 2f) - _BeSort.Sort_Size.x / 2f + _Temp.x;
                yPos = ViewPos.y + (ViewSize.y / 2f) - _BeSort.Sort_Size.y / 2f + _Temp.y;
            }
        }

        return new Vector2(xPos, yPos);
    }


    /// <summary>
    /// Overlappings the specified _temp list and _target layer.
    /// </summary>
    /// <returns>The overlapping.</returns>
    /// <param name="_tempList">Temp list.</param>
    /// <param name="_targetLayer">Target layer.</param>
    public Vector2 Overlapping(ArrayList _tempList, TeldatiaSortBase _targetLayer)
    {
        // An empty list, meaning the first item at this anchor, yields zero.
        Vector2 tempSort = Vector2.zero;
        if (_tempList.Count > 0)
        {

            // The base step depends on the first item placed at this anchor and on the target's
            // Sort_Layout; the loop below adds the size of each later item that shares the
            // target's layout, so items with another layout take no room.
            var _TempLayer = _tempList[0] as TeldatiaSortBase;
            if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerLeft || _TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleLeft || _TempLayer.Sort_Anchor == TeldatiaAnchor.UpperLeft)
            {
                if (_targetLayer.Sort_Layout == LayerLayout.Down)
                {
                    // Down steps by the target height from a lower anchor, by both half heights
                    // from a middle anchor, and by the first item's height from an upper anchor.
                    if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerLeft)
                        tempSort = new Vector2(0, -_targetLayer.Sort_Size.y);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleLeft)
                        tempSort = new Vector2(0, -_TempLayer.Sort_Size.y / 2f - _targetLayer.Sort_Size.y / 2f);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.UpperLeft)
                        tempSort = new Vector2(0, -_TempLayer.Sort_Size.y);


                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Up)
                {
                    if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerLeft)
                        tempSort = new Vector2(0, _TempLayer.Sort_Size.y);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleLeft)
                        tempSort = new Vector2(0, _TempLayer.Sort_Size.y / 2f + _targetLayer.Sort_Size.y / 2f);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.UpperLeft)
                        tempSort = new Vector2(0, _targetLayer.Sort_Size.y);

                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Left)
                {
                    // Left steps by the target width and Right by the first item's width, so
                    // neighbouring edges touch.
                    tempSort = new Vector2(-_targetLayer.Sort_Size.x, 0);
                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Right)
                {
                    tempSort = new Vector2(_TempLayer.Sort_Size.x, 0);
                }
            }

            else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerCenter || _TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleCenter || _TempLayer.Sort_Anchor == TeldatiaAnchor.UpperCenter)
            {
                if (_targetLayer.Sort_Layout == LayerLayout.Down)
                {
                    if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerCenter)
                        tempSort = new Vector2(0, -_targetLayer.Sort_Size.y);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleCenter)
                        tempSort = new Vector2(0, -_TempLayer.Sort_Size.y / 2f - _targetLayer.Sort_Size.y / 2f);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.UpperCenter)
                        tempSort = new Vector2(0, -_TempLayer.Sort_Size.y);


                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Up)
                {
                    if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerCenter)
                        tempSort = new Vector2(0, _TempLayer.Sort_Size.y);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleCenter)
                        tempSort = new Vector2(0, _TempLayer.Sort_Size.y / 2f + _targetLayer.Sort_Size.y / 2f);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.UpperCenter)
                        tempSort = new Vector2(0, _targetLayer.Sort_Size.y);

                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Left)
                {
                    // Center anchors step by half of each width, so items sit side by side around
                    // the center.
                    tempSort = new Vector2(-_targetLayer.Sort_Size.x / 2f - _TempLayer.Sort_Size.x / 2f, 0);
                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Right)
                {
                    tempSort = new Vector2(_targetLayer.Sort_Size.x / 2f + _TempLayer.Sort_Size.x / 2f, 0);
                }

            }

            else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerRight || _TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleRight || _TempLayer.Sort_Anchor == TeldatiaAnchor.UpperRight)
            {
                if (_targetLayer.Sort_Layout == LayerLayout.Down)
                {
                    if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerRight)
                        tempSort = new Vector2(0, -_targetLayer.Sort_Size.y);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleRight)
                        tempSort = new Vector2(0, -_TempLayer.Sort_Size.y / 2f - _targetLayer.Sort_Size.y / 2f);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.UpperRight)
                        tempSort = new Vector2(0, -_TempLayer.Sort_Size.y);


                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Up)
                {
                    if (_TempLayer.Sort_Anchor == TeldatiaAnchor.LowerRight)
                        tempSort = new Vector2(0, _TempLayer.Sort_Size.y);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.MiddleRight)
                        tempSort = new Vector2(0, _TempLayer.Sort_Size.y / 2f + _targetLayer.Sort_Size.y / 2f);
                    else if (_TempLayer.Sort_Anchor == TeldatiaAnchor.UpperRight)
                        tempSort = new Vector2(0, _targetLayer.Sort_Size.y);

                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Left)
                {
                    // The right column mirrors the left: Left steps by the first item's width,
                    // Right by the target width.
                    tempSort = new Vector2(-(_TempLayer.Sort_Size.x), 0);
                }
                else if (_targetLayer.Sort_Layout == LayerLayout.Right)
                {
                    tempSort = new Vector2(_targetLayer.Sort_Size.x, 0);
                }
            }



            // Index 0 is covered by the base step. Example at LowerLeft with every item 10 high
            // and Up: the second item gets (0,10); the third gets (0,10) + (0,10) = (0,20),
            // stacked directly above.
            for (int i = 1; i < _tempList.Count; i++)
            {
                var _TempData = _tempList[i] as TeldatiaSortBase;

                if (_TempData.Sort_Layout == _targetLayer.Sort_Layout)
                {
                    if (_targetLayer.Sort_Layout == LayerLayout.Down)
                        tempSort = tempSort + new Vector2(0, -_TempData.Sort_Size.y);
                    else if (_targetLayer.Sort_Layout == LayerLayout.Up)
                        tempSort = tempSort + new Vector2(0, _TempData.Sort_Size.y);
                    else if (_targetLayer.Sort_Layout == LayerLayout.Left)
                        tempSort = tempSort + new Vector2(-_TempData.Sort_Size.x, 0);
                    else if (_targetLayer.Sort_Layout == LayerLayout.Right)
                        tempSort = tempSort + new Vector2(_TempData.Sort_Size.x, 0);
                }
            }
        }

        return tempSort;
    }


     /// <summary>
     /// Items already placed at each anchor since the last ReSetLayers; null until ReSetLayers
     /// runs.
     /// </summary>
     private static ArrayList LowerLefts;
     private static ArrayList LowerCenters;
     private static ArrayList LowerRights;

     private static ArrayList MiddleLefts;
     private static ArrayList MiddleCenters;
     private static ArrayList MiddleRights;

     private static ArrayList UpperLefts;
     private static ArrayList UpperCenters;
     private static ArrayList UpperRights;


}

//取得Xml時，Xml解析器
public class TeldatiaGUIXmlParser : Mono.Xml.SmallXmlParser.IContentHandler
{
    public int Count = 0;
    /// <summary>
    /// Last view record created or fetched; each element handler reassigns it before use.
    /// </summary>
    public ViewBase _tempViewBase = new ViewBase();
    /// <summary>
    /// Stack of names of the open View elements; its top is the parent of nested views and layers
    /// and the target of Size and Position.
    /// </summary>
    public List<String> fatherList = new List<String>();

    /// <summary>
    /// The empty callbacks are required by IContentHandler and do nothing.
    /// </summary>
    public void OnStartParsing(Mono.Xml.SmallXmlParser parser)
    {
    }

    public void OnEndParsing(Mono.Xml.SmallXmlParser parser)
    {
    }

    public void OnStartElement(string name, Mono.Xml.SmallXmlParser.IAttrList attrs)
    {

        // Example: <View ViewName="Main"><View ViewName="Bar"/></View> gives Bar a fatherView of
        // "Main"; the closing tag pops the name again.
        if (name == "View")
        {
            _tempViewBase = new ViewBase();
            _tempViewBase.tagName = attrs.GetValue("TagName");
            _tempViewBase.xmlName = attrs.GetValue("XmlName");
            _tempViewBase.viewName = attrs.GetValue("ViewName");

            if (fatherList.Count != 0)
                _tempViewBase.fatherView = fatherList[fatherList.Count - 1];

            fatherList.Add(_tempViewBase.viewName);
            TeldatiaViewTool.Instance.AddView(_tempViewBase.viewName, _tempViewBase);
        }

        if (name == "Size")
        {
            // Size and Position apply to the innermost open View; outside any View the index is -1
            // and the List indexer throws ArgumentOutOfRangeException.
            _tempViewBase = TeldatiaViewTool.Instance.GetView(TeldatiaViewTool.Instance.GetNowWorkingXmlName(), fatherList[fatherList.Count - 1], true);
            // float.Parse uses the invariant culture and throws on a missing or malformed value.
            _tempViewBase.viewSize = new Vector2(float.Parse(attrs.GetValue("Size_X"), CultureInfo.InvariantCulture), float.Parse(attrs.GetValue("Size_Y"), CultureInfo.InvariantCulture));
            // The fetched record is the object already in ViewHash, so writing it back refreshes
            // the same entry.
            TeldatiaViewTool.Instance.ReplaceView(_tempViewBase.viewName, _tempViewBase);

        }

        if (name == "Position")
        {
            _tempViewBase = TeldatiaViewTool.Instance.GetView(TeldatiaViewTool.Instance.GetNowWorkingXmlName(), fatherList[fatherList.Count - 1], true);
            _tempViewBase.viewPosition = new Vector3(float.Parse(attrs.GetValue("Pos_X"), CultureInfo.InvariantCulture), float.Parse(attrs.GetValue("Pos_Y"), CultureInfo.InvariantCulture), float.Parse(attrs.GetValue("Pos_Z"), CultureInfo.InvariantCulture));
            TeldatiaViewTool.Instance.ReplaceView(_tempViewBase.viewName, _tempViewBase);
        }

        if (name == "Layer")
        {
            LayerBase _tempLayerBase = new LayerBase();
            _tempLayerBase.layerName = attrs.GetValue("LayerName");

            // A Layer outside any View keeps an empty fatherView.
            if (fatherList.Count != 0)
                _tempLayerBase.fatherView = fatherList[fatherList.Count - 1];

            _tempLayerBase.layerPosition = new Vector3(float.Parse(attrs.GetValue("Pos_X"), CultureInfo.InvariantCulture), float.Parse(attrs.GetValue("Pos_Y"), CultureInfo.InvariantCulture), float.Parse(attrs.GetValue("Pos_Z"), CultureInfo.InvariantCulture));

            TeldatiaViewTool.Instance.AddLayer(_tempLayerBase.layerName, _tempLayerBase);
        }

        if (name == "LayerPath")
        {
            // PrefabName must match a LayerName read earlier; otherwise GetLayer returns null and
            // setting layerPath throws NullReferenceException.
            LayerBase _tempLayerBase = TeldatiaViewTool.Instance.GetLayer(attrs.GetValue("PrefabName"));
            _tempLayerBase.layerPath = attrs.GetValue("Path");
            TeldatiaViewTool.Instance.ReplaceLayer(_tempLayerBase.layerName, _tempLayerBase);
        }

        if (name == "ViewPath")
        {
            // ViewPath finds its view by PrefabName rather than by the open View, so it can appear
            // anywhere after that view's start tag.
            _tempViewBase = TeldatiaViewTool.Instance.GetView(TeldatiaViewTool.Instance.GetNowWorkingXmlName(), attrs.GetValue("PrefabName"), true);
            _tempViewBase.viewPath = attrs.GetValue("Path");
            TeldatiaViewTool.Instance.ReplaceView(_tempViewBase.viewName, _tempViewBase);
        }


    }

    public void OnEndElement(string name)
    {
        // Each closing View pops the stack, balancing the push in OnStartElement.
        if (name == "View")
            fatherList.RemoveAt(fatherList.Count - 1);

    }

    public void OnChars(string s)
    {
    }

    public void OnIgnorableWhitespace(string s)
    {
    }

    public void OnProcessingInstruction(string name, string text)
    {
    }
}
