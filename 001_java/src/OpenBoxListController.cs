/*
 * Shows the up and down scroll arrows for the open-box item list, based on its current page and
 * item count, every frame. The arrows and the list are found among the children by name, and the
 * search runs again each frame until the list is found.
 */
using UnityEngine;

public class OpenBoxListController : MonoBehaviour {

	TeldatiaLayerSlideAndExtern V_ItemPack_OpenBoxItemList;
	GameObject arrowDown;
	GameObject arrowUp;

	
	// Use this for initialization
	void Start () {
		FindGameObjects();
	}
	
	// Update is called once per frame
	void Update () {
		if(V_ItemPack_OpenBoxItemList == null)
		{
			FindGameObjects();
			return;
		}
		float tempBackPage = V_ItemPack_OpenBoxItemList.SendReviceObjectSlidePage();

		float tempObjectCount = V_ItemPack_OpenBoxItemList.exampleExternObjectCount;
		// The up arrow shows once the list is scrolled more than half a page.
		if(tempBackPage > 0.5f) 
		{
			// The active state is checked first, so SetActive runs only on a change.
			if(!arrowUp.activeInHierarchy)
			arrowUp.SetActive(true);
		}
		else
		{
			if(arrowUp.activeInHierarchy)
			arrowUp.SetActive(false);
		}
		if(tempObjectCount <= 3)
		{
			if(arrowDown.activeInHierarchy)
			arrowDown.SetActive(false);
		}
		else if((tempBackPage + 3.5) > tempObjectCount)
		{
			if(arrowDown.activeInHierarchy)
			arrowDown.SetActive(false);
		}
		else
		{
			if(!arrowDown.activeInHierarchy)
			arrowDown.SetActive(true);
		}
		
	}
	
	//find all need gameobject
	void FindGameObjects()
	{

		TeldatiaPlane[] childTeldatiaPlanes = gameObject.GetComponentsInChildren<TeldatiaPlane>(true);
		foreach(TeldatiaPlane TempChild in childTeldatiaPlanes)
		{
			if(TempChild.gameObject.name == "arrowDown")
			{
				arrowDown = TempChild.gameObject;
				
				
			}
			else if(TempChild.gameObject.name == "arrowUp")
			{
				arrowUp = TempChild.gameObject;
			}
			
			// The search stops once both arrows are found.
			if(arrowDown != null && arrowUp != null)
			{
				break;
			}

		}
		TeldatiaLayerSlideAndExtern[] childSlideAndExterns = gameObject.GetComponentsInChildren<TeldatiaLayerSlideAndExtern>(true);
		foreach(TeldatiaLayerSlideAndExtern TempChild in childSlideAndExterns)
		{
			if(TempChild.gameObject.name == "V_ItemPack_OpenBoxItemList")
			{
				V_ItemPack_OpenBoxItemList = TempChild;
				break;
			}
		}

	}
}
