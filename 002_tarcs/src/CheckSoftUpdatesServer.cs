/*
 * Checks that the update server's host name resolves in DNS before the update chain goes on. Work
 * starts a coroutine through TeldatiaThread. After one yielded frame, the coroutine either calls
 * NextTask or records "Network error" in the shared TordaRixUpdatesData. Finish passes that same
 * message to OnUpdateFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;

public class CheckSoftUpdatesServer : TordaRixUpdatesTask
{
	public CheckSoftUpdatesServer(TordaRixUpdatesTask iNextTask) : base(iNextTask)
	{
		
	}

	protected override void Work()
	{
		TeldatiaThread.Start(CheckTeldatiaServer());
	}

	private IEnumerator CheckTeldatiaServer()
	{
		bool _hasInternet = true;
		float _Timeout = 0;
		string _Host = GetHostName(TordaRixUpdatesConfig.Instance.JSON_NODE_MD5_URL_ROOT);
		Ping _Ping = null;
		TeldatiaDebug.Log("GetHostName(TordaRixUpdatesConfig.Instance.JSON_NODE_MD5_URL_ROOT) : " + GetHostName(TordaRixUpdatesConfig.Instance.JSON_NODE_MD5_URL_ROOT));
		try {
			// The lookup counts as failed if it throws, including when AddressList is empty and
			// index 0 does not exist.
			TeldatiaDebug.Log("Dns.GetHostEntry(_Host).AddressList[0].ToString() : " + System.Net.Dns.GetHostEntry(_Host).AddressList[0].ToString());
		} catch {
			_Ping = null;
			_hasInternet = false;
		}
		
		yield return null;

		if (_hasInternet)
		{
			NextTask();
		}
		else
		{
			TordaRixUpdatesData.Instance.AddError("Network error");
			Finish();
		}
	}
	
	protected override void Finish()
	{
		
		if (null != OnUpdateFinish)
		{
			OnUpdateFinish(new object[]{"Network error"});
		}
	}

	private string GetHostName(string iURL)
	{
		iURL = iURL.Replace("//", "/");

		string[] arry = iURL.Split('/');
		string cutOutHostName = arry[1].Split(':')[0];
		return cutOutHostName;
	}
}
