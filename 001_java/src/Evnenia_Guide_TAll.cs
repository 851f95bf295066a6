/*
 * Guide screen shell: it subscribes an empty message handler and runs a resource load with an
 * empty file list, and its Start and Update do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_Guide_TAll : Evnenia_0 {

    public override void Awake()
    {
        this.OnMessageEvent += messageHandler;
        BeginLoadRes();
    }
	
	protected override System.Collections.IEnumerator LoadRes()
    {
		var fileList = new List<string> ();

		var waits = assets.LoadMany(fileList);		
		while (waits.Count > 0) {
			yield return null;
		}
		EndLoadRes();
    }
	
	protected override void Start()
	{

	}
	
	protected override void Update()
	{
		
	}

    void messageHandler(eMsgCode msgCode, params object[] iObject)
    {

    }
}
