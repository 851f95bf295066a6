/*
 * Base class for display scripts driven by the adhesives host. DoStart binds the data center, the
 * asset module and the target transform, runs the derived Awake, and may then start LoadRes on a
 * TeldatiaThread. When LoadRes ends, it runs Start and sets enabled, and from then on DoGetMethod
 * forwards each call to Update. Messages from the data center arrive in OnMessageHandler and reach
 * derived code only through OnMessageEvent. DoDestroy unhooks that handler and calls Destroy. The
 * ChangeBar, ChangeText and ChangeIcon helpers edit child UI objects, and ChangeIcon does so by
 * swapping in a new instance.
 */
using TeldatiaRuntime;
using System.Collections;
using UnityEngine;

public class Evnenia_0 : Evnenia_Base_Display, IDataCenterAdhesives
{
    protected IDataForGUI dc;
    protected ICommandSystem commandSystem { get { return TeldatiaGUIManager.Instance.GetCommandSys(); } }
    protected ITeldatiaAssetModule assets;
    protected System.Action<eMsgCode,object[]> OnMessageEvent;/////Hold event handler method, wait for some one to connect.
    protected Transform transform;
    protected string attentionData;
    private bool enabled;
    public virtual void Awake() { }

    #region IDataCenterAdhesives implementation
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        // dc must implement IDataForGUI; because of "as", any other object leaves dc null and the
        // next line throws.
        dc = datacenter as IDataForGUI;
        dc.OnMessageHandle += OnMessageHandler;
        assets = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;

        transform = targetObject.transform;
        TargetObject = targetObject; // the base's target, read as gameObject
        this.attentionData = attentionData;
        Awake();//Awake after initials global variables, so derived class can access those variables.

        // When a derived Awake has already set OnMessageEvent, no loading starts, so Start is not
        // called from here and enabled stays false, keeping Update off.
        if (OnMessageEvent == null)//Unconnected, begin to load resource, then call Start, and connect.
            BeginLoadRes();
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // enabled becomes true only in EndLoadRes, so calls that arrive before loading ends skip
        // Update.
        if (enabled) Update();
    }

    public void DoDestroy()
    {
        dc.OnMessageHandle -= OnMessageHandler;
        Destroy();
    }
    #endregion IDataCenterAdhesives implementation


    #region help functions

    protected void BeginLoadRes()
    {
        enabled=false;
        TeldatiaThread.Start(LoadRes());
    }

    protected void EndLoadRes()
    {
        Start();
        enabled=true;
    }

    private void OnMessageHandler(int iMsgCode,string iSender,params object[] iObject)
    {
        if (OnMessageEvent!=null) OnMessageEvent((eMsgCode)iMsgCode,iObject);
    }

    protected virtual IEnumerator LoadRes()
    {
        yield return null ;//Load resource.
        EndLoadRes();
    }
    protected virtual void Start() { }
    protected virtual void Update() { }
    protected virtual void Destroy() { }

    protected void ChangeBar(Transform t, float value)
    {
        t.GetComponent<TeldatiaLayerDefaultBar>().barThumb = value;
    }
    protected void ChangeText(Transform t, int v)
    {
        ChangeText(t, v.ToString());
    }
    protected void ChangeText(Transform t, eGameText key,params object[] args)
    {
        ChangeText(t, dc.GetGameText(key,args));
    }
    protected void ChangeText(Transform t, string s)
    {
        // The ref call gets a local copy, so any object it writes back is not passed on to t.
        GameObject _textObj = t.gameObject;
        ChangeText(s,ref _textObj);
    }
    
    protected void ChangeIcon(ref Transform t, string assetID,bool isSameTransform = false)
    {
        Object _asset = assets[assetID];
        if (_asset == null)
        {
            Debug.LogError(string.Format("Error! The asset id '{0}' does not exist.", assetID));
            return;
        }

        GameObject _obj = t.gameObject;
        // With isSameTransform the spawn x is int.MaxValue until the full position, rotation and
        // scale are copied from the old object below; otherwise only the position is kept and the
        // rotation is identity.
        Vector3 _position = new Vector3(isSameTransform ? int.MaxValue : _obj.transform.position.x, _obj.transform.position.y, _obj.transform.position.z);
        GameObject _icon = Object.Instantiate(_asset, _position, Quaternion.identity) as GameObject;
        _icon.transform.parent = t.parent;
        if (isSameTransform)
        {
            _icon.transform.position = _obj.transform.position;
            _icon.transform.rotation = _obj.transform.rotation;
            _icon.transform.localScale = _obj.transform.localScale;
        }
        _icon.transform.name = t.name;

        // The old object is destroyed and t is rebound to the new one through ref, so callers keep
        // a live handle; when the asset is missing, t is left untouched.
        GameObject.Destroy(t.gameObject);
        t = _icon.transform;
    }
    #endregion help functions
}
