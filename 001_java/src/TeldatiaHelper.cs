/*
 * Two helpers: a component that spawns a copy of a prefab at its own position and rotation after a
 * countdown and then destroys itself, and jNode, a chainable wrapper around a Transform. Most
 * jNode methods do nothing when the wrapped transform is null, so a chain can go on after a Find
 * that failed.
 */
using UnityEngine;

public class TeldatiaDelaySpawner : MonoBehaviour {
	public GameObject original;
	public float time;
	void Start () {
	
	}
	
	void Update () {
		time -= Time.deltaTime;
		// time drops by each frame's delta, and spawning happens on the first frame it reaches
		// zero or below, so a starting time of 0 spawns on the first Update.
		if (time<=0)
		{
			Instantiate(original, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}

public class jNode
{
    public jNode(Transform transform)
    {
        this.transform = transform;
    }

    public Transform transform { get; private set; }

    public jNode Find(string name)
    {
        Transform tr = null;
        // A missing child gives a jNode wrapping null rather than a null jNode, so the chained
        // calls that follow become no-ops.
        if (transform != null) tr = transform.FindChild(name);
        return new jNode(tr);
    }

    public jNode OnClick(System.Action action)
    {
        if (transform != null)
        {
            // A new FuMoButtonLogic is added on each call, so calling OnClick twice on one node
            // adds two components.
            FuMoButtonLogic btn = transform.gameObject.AddComponent<FuMoButtonLogic>();
            btn.OnClick(action);
        }
        return this;
    }

    public jNode ChangeBar(float value)
    {
        if (transform != null)
        {
            TeldatiaLayerDefaultBar bar = transform.GetComponent<TeldatiaLayerDefaultBar>();
            if (bar != null)
            {
                bar.barThumb =value;
            }
        }
        return this;
    }

    public jNode ChangeText(string text)
    {
        if (transform != null)
        {
            TeldatiaUIText t = transform.GetComponent<TeldatiaUIText>();
            if (t != null)
            {
                // Only the first textMember entry gets the text before colour and content are
                // refreshed.
                t.GetComponent<TeldatiaUIText>().textMember[0].attentionData = text;
                t.SetTextColorAndContent();
            }
        }
        return this;
    }

    public jNode SetActive(bool b)
    {
        if (transform != null)
        {
            transform.gameObject.SetActive(b);
        }
        return this;
    }

    /// <summary>
    /// Replaces the node's object with a new instance of the asset, keeping its name and parent,
    /// and destroys the old object. With isSameTransform, the copy is spawned at x = int.MaxValue
    /// and then takes the old position, rotation and scale.
    /// </summary>
    public jNode ChangeIcon(string assetID, bool isSameTransform = false)
    {
        ITeldatiaAssetModule am = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        Object go = am[assetID];
        GameObject obj = transform.gameObject;
        Vector3 pos = new Vector3(isSameTransform ? int.MaxValue : obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
        GameObject go1 = Object.Instantiate(go, pos, Quaternion.identity) as GameObject;
        go1.transform.name = transform.name;
        go1.transform.parent = transform.parent;
        if (isSameTransform)
        {
            go1.transform.position = obj.transform.position;
            go1.transform.rotation = obj.transform.rotation;
            go1.transform.localScale = obj.transform.localScale;
        }
        Object.Destroy(transform.gameObject);
        // The node now points at the new object, so later chained calls act on it.
        transform = go1.transform;
        return this;
    }
}
