using UnityEngine;
using System;

/// <summary>
/// Net I/O status.
/// 判斷在進行Stream的讀取時，所使用的動作
/// </summary>
public class NetIOStatus : Attribute
{
	public enum eIOStatus{  
		Non = 0,
		Read = 1,
		Write = 2,   
		All = 3,
	}
	/// <summary>
	/// Numerically All equals Read | Write (1 | 2 = 3); the default is All.
	/// </summary>
	public eIOStatus Status =eIOStatus.All;
	public NetIOStatus(eIOStatus iStatus)
	{
		Status = iStatus;
	}
}
