/*
 * Splits its view into a fixed upper child and a scrolling free child, found by name, and sizes
 * them in units of the fixed view's starting height times the screen rate. The free view gets four
 * units when the fixed view is closed, three at default and two when expanded, so together they
 * fill four units. Start must run GetChildViewBase before any other method, because the others use
 * the components it caches. FixedViewBaseForEquip calls SetView1Size through SendMessage when it
 * toggles.
 */
using UnityEngine;

public class EquipViewMovingManager : MonoBehaviour {

	public string fixedViewName = string.Empty;
	public string freeViewName = string.Empty;
	
	GameObject view_1;
	GameObject view_2;
	
	TeldatiaViewBase selfBase;
	TeldatiaViewBase viewBase_1;
	TeldatiaViewBase viewBase_2;
	TeldatiaLayerSlideAndExtern viewSlide_2;
	
	public static GetViewHandler GetManagerViewBase;
	public static GetViewHandler GetFreeViewBase;	
	public static GetViewHandler GetFixedViewBase;
	
	
	public delegate void CompleteHandler();
	public static CompleteHandler CheckComplete;
	
	/// <summary>
	/// One height unit; the 126 is replaced by the fixed view's height in GetChildViewBase.
	/// </summary>
	float tempHeight = 126;
	
	public void Awake()
	{
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start () {
		GetChildViewBase();
	}
	
	/// <summary>
	/// Gets the view base.
	/// </summary>
	/// <returns>The view base.</returns>
	public TeldatiaViewBase GetViewBase()
	{
		return selfBase;
	}
	
	/// <summary>
	/// Sets the view1 size.
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetView1Size(int num)
	{
		// Example with unit 126 and rate 1: 0 gives free 504, 1 gives 378, any other value 252;
		// only case 0 also sets the fixed height, since the fixed view animates its own height.
		if(num == 0)  //fixedview is zero
		{
			viewBase_1.height = 0;
			viewBase_2.height = tempHeight * 4 * TeldatiaGUIManager.Instance.GetScreenRate().y;
			viewSlide_2.ExternObjectPositionSetting();
			selfBase.LayerSorting();
		}
		else if(num == 1) // fixedview is default
		{
			viewBase_2.height = tempHeight * 3 * TeldatiaGUIManager.Instance.GetScreenRate().y;
			viewSlide_2.ExternObjectPositionSetting();
			selfBase.LayerSorting();
		}
		else // fixedview is  2
		{
			viewBase_2.height = tempHeight * 2 * TeldatiaGUIManager.Instance.GetScreenRate().y;
			viewSlide_2.ExternObjectPositionSetting();
			selfBase.LayerSorting();
		}

	}
	
	/// <summary>
	/// Gets the child view base.
	/// </summary>
	public void GetChildViewBase()
	{
		// Both names must match a child, otherwise the GetComponent calls below throw on a null
		// view.
		for(int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).transform.name == fixedViewName)
			{
				view_1 = transform.GetChild(i).gameObject;
				continue;
			}
			else if(transform.GetChild(i).transform.name == freeViewName)
			{
				view_2 = transform.GetChild(i).gameObject;
				continue;
			}
		}
		selfBase = gameObject.GetComponent<TeldatiaViewBase>();
		viewBase_1 = view_1.GetComponent<TeldatiaViewBase>();
		viewBase_2 = view_2.GetComponent<TeldatiaViewBase>();
		viewSlide_2 = view_2.GetComponent<TeldatiaLayerSlideAndExtern>();
		
		// Read before any resize, so the unit is the fixed view's starting height.
		tempHeight = viewBase_1.height;
		
		// Fixed view first and free view second, both anchored upper-centre, so LayerSorting
		// stacks them top down.
		selfBase.layerCount = 2;
		selfBase.layers = new GameObject[2];
		selfBase.layers[0] = view_1;
		selfBase.layers[1] = view_2;
		selfBase.layers[0].GetComponent<TeldatiaSortBase>().Sort_Anchor = TeldatiaAnchor.UpperCenter;
		selfBase.layers[1].GetComponent<TeldatiaSortBase>().Sort_Anchor = TeldatiaAnchor.UpperCenter;
	}
	
	/// <summary>
	/// Closes the fixed view .
	/// </summary>
	public void CloseFixedView()
	{
		// Turning off the collider as well stops the hidden fixed view from taking touches.
		view_1.SetActive(false);
		view_1.GetComponent<Collider>().enabled = false;
		viewBase_1.height = 0;
		viewBase_2.height = tempHeight * 4 * TeldatiaGUIManager.Instance.GetScreenRate().y;
		viewSlide_2.ExternObjectPositionSetting();
		selfBase.LayerSorting();
	}

	
	/// <summary>
	/// Opens the fixed view.
	/// </summary>
	public void OpenFixedView()
	{
		view_1.SetActive(true);
		view_1.GetComponent<Collider>().enabled = true;
		// The fixed view is collapsed first, so reopening always starts at one unit.
		view_1.GetComponent<FixedViewBaseForEquip>().ResetFixedView();
		viewBase_1.height = tempHeight * TeldatiaGUIManager.Instance.GetScreenRate().y;
		viewBase_2.height = tempHeight * 3 * TeldatiaGUIManager.Instance.GetScreenRate().y;
		viewSlide_2.ExternObjectPositionSetting();
		selfBase.LayerSorting();
	}
	
	/// <summary>
	/// Gets the view handler.
	/// </summary>
	/// <returns>The view handler.</returns>
	public delegate TeldatiaViewBase GetViewHandler();

}
