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
		// The send and receive directions: what the writer and the reader check.
		Send = Write,
		Receive = Read,
		// Carried both ways.
		NeedIO = All,
		Optional = All,
		// Kept off the wire (neither Read nor Write set); the high bits only tell them apart.
		CLIENT = 4,
		Ignore = 8,
		DontNeedWrite = 16,
		Free = 32,
		QueueRequest = 64,
		Update = 128,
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
