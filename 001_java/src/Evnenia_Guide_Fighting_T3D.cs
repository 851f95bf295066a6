/*
 * Guide fighting scene: it loads story_root_01, and on Start it closes the loading dialog and
 * instantiates that asset under this object's transform.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Evnenia_Guide_Fighting_T3D : Evnenia_0
{
	public override void Awake()
	{
	}
	
	protected override System.Collections.IEnumerator LoadRes()
	{
		var fileList = new List<string> ();
        fileList.Add("story_root_01");
		// Waits a frame at a time until LoadMany's collection is empty.
		var waits = assets.LoadMany(fileList);
		while (waits.Count > 0) {
			yield return null;
		}
		EndLoadRes();
	}
	protected override void Start()
	{
        dc.GetDialogController().CloseLoading();
        assets.Instantiate("story_root_01", transform);
	}
	
	protected override void Update()
	{
		
	}

	private void messageHandler(eMsgCode msgCode, params object[] iObject)
	{
	}
}
