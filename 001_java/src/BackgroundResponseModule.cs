/*
 * Runs commands in the background until every registered reply packet type has a stored packet,
 * and keeps the latest packet per type for lookup. StartBackgroundExecuteCmd records a command
 * with its arguments, registers the awaited packet type and starts a coroutine. While any awaited
 * packet is missing, the coroutine reissues the commands 8 seconds apart. OnMessageHandle fills a
 * type's slot when a matching reply comes in. Fields such as packetType and receiveGamePacket are
 * scratch values passed between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BackgroundResponseModule : ResponseBaseModule, IBackgroundResponseModule
{
	private Dictionary<PacketType,GamePacket> dictionOfBackgroundReceiveGamePacket;
	private Dictionary<string,object[]> dictionOfBackgroundExecuteCMD;
	private GamePacket receiveGamePacket;
	private PacketType packetType;
	private object[] aryOfArguments;
	private string CMD;
	private string[] aryOfDictionKeysOfCMD;
	private PacketType[] aryOfDictionKeysOfPacketType;


	public BackgroundResponseModule()
	{
		dictionOfBackgroundReceiveGamePacket = new Dictionary<PacketType, GamePacket>();
		dictionOfBackgroundExecuteCMD = new Dictionary<string, object[]>();
	}

	/// <summary>
	/// Returns true both for a type never registered and for a registered type whose reply has not
	/// arrived.
	/// </summary>
	public bool IsNullOfPacketAtDictionStorage(PacketType packetTypeOfReceiveGamePacket)
	{
		return getStorageOfGamePacketAtBackground(packetTypeOfReceiveGamePacket) == null;
	}

	public GamePacket getStorageOfGamePacketAtBackground(PacketType packetTypeOfReceiveGamePacket)
	{
		// TryGetValue writes null into the shared receiveGamePacket field when the type is
		// missing.
		dictionOfBackgroundReceiveGamePacket.TryGetValue(packetTypeOfReceiveGamePacket, out receiveGamePacket);
		return receiveGamePacket;
	}

	public void StartBackgroundExecuteCmd(PacketType packetTypeOfReceiveGamePacket,string cmd,params object[] arguments)
	{
		if(commandSystem.isNotExistCMD(cmd))
		{
			throw new System.ArgumentException("CMD is not register to class Of CommandSystem's Diction attribute form specific Module!!!");
		}
		else
		{
			packetType = packetTypeOfReceiveGamePacket;
			CMD = cmd;
			aryOfArguments = arguments;
			setBackgroundExecuteCmd();
			setDictionOfBackgroundReceiveGamePacket();
			StartCoroutine (coroutineOfReceiveGamePack ());
		}
	}

	/// <summary>
	/// Only packet types already in the key snapshot are recorded; each match replaces the stored
	/// packet and asks dataCenter to refresh player info.
	/// </summary>
	protected override void OnMessageHandle (PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
	{
		foreach(PacketType packetKeyData in aryOfDictionKeysOfPacketType)
		{
			if(packetKeyData == iPacketType)
			{
				packetType = iPacketType;
				receiveGamePacket = iResPacket;
				setDictionOfBackgroundReceiveGamePacket();
				dataCenter.SendUpdatePlayerInfoMessage();
			}
		}
	}

	private IEnumerator coroutineOfReceiveGamePack()
	{
		while(true)
		{
			// Iterates the key snapshot as it stood when this pass began, so commands added
			// meanwhile are picked up on the next outer pass.
			foreach (string backgroundCMD in aryOfDictionKeysOfCMD) {
			
				// Every awaited packet type is checked, so every command is sent again until
				// all replies arrive.
				dictionOfBackgroundReceiveGamePacket.TryGetValue(packetType, out receiveGamePacket);
				if (dictionOfBackgroundReceiveGamePacket.ContainsValue(null)) {
				
					CMD = backgroundCMD;
					aryOfArguments = dictionOfBackgroundExecuteCMD [backgroundCMD];
					commandSystem.Execute (CMD, aryOfArguments);
					yield return new WaitForSeconds (8f);
				}
			}
			// Leaves the loop once every stored value is non-null; if all replies are already in,
			// the loop ends after one pass without sending anything.
			byte CountOfGetGamePack = 0;
			foreach (GamePacket valueOfGamePack in dictionOfBackgroundReceiveGamePacket.Values) {
				if (valueOfGamePack != null) CountOfGetGamePack++;
			}
			if (CountOfGetGamePack == dictionOfBackgroundReceiveGamePacket.Count) break;
		}
	}

	private void setBackgroundExecuteCmd()
	{
		// A duplicate command keeps its original arguments, and only a log line is written.
		if(dictionOfBackgroundExecuteCMD.ContainsKey(CMD))
		{
			TeldatiaDebug.Log ("This CMD is already exist and execute at backgrounMoudle!!!");
		}
		else
		{
			dictionOfBackgroundExecuteCMD.Add (CMD, aryOfArguments);
			aryOfDictionKeysOfCMD = Enumerable.ToArray(dictionOfBackgroundExecuteCMD.Keys);
		}		
	}

	private void setDictionOfBackgroundReceiveGamePacket()
	{
		if(dictionOfBackgroundReceiveGamePacket.ContainsKey(packetType))
		{
			dictionOfBackgroundReceiveGamePacket[packetType] = receiveGamePacket;
		}
		else
		{
			dictionOfBackgroundReceiveGamePacket.Add (packetType, receiveGamePacket);
			aryOfDictionKeysOfPacketType = Enumerable.ToArray(dictionOfBackgroundReceiveGamePacket.Keys);
		}
	}
}
