/*
 * Reports Unity error and exception logs, and optionally screenshots, to a server as packets
 * through one shared TeldatiaNetManager. CreateInstnace builds the single instance, which
 * registers the log callback and installs DrGameHeaderCreator so each packet's size is set before
 * writing; Instance is null until then. Connect stores the address that the log callback later
 * reuses to reconnect.
 */
using System;
using UnityEngine;

public class DrGameModule
{
	private TeldatiaNetManager<PacketHeader> mNetManager;
	public Action<string> OnSendLog;
	public Func<string> OnFormatRequest;

	private string mIP;
	private int mPort;
	private string mFormat = "{0}\n{1}";

	private DrGameModule() 
	{
		Application.RegisterLogCallbackThreaded(LogCallback);
		mNetManager = new TeldatiaNetManager<PacketHeader>();
		mNetManager.SetHeaderCreater(new DrGameHeaderCreator());
	}

	private static DrGameModule mInstance = null;
	public static DrGameModule CreateInstnace()
	{
		if(mInstance == null)
		{
			mInstance = new DrGameModule();
		}
		return mInstance;
	}

	public static DrGameModule Instance{
		get{
			return mInstance;
		}
	}

	~DrGameModule()
	{
		mNetManager.Disconnect();
	}

	public void Disconnect()
	{
		if( mNetManager != null )
		{
			mNetManager.Disconnect();
		}
	}

	public void Connect(string ip , int iPort , Action<bool> iResponse)
	{ 
		mIP = ip;
		mPort = iPort;
		mNetManager.Connect(mIP , mPort );
		mNetManager.OnConnectResponse = (bool res)=>{
			if( iResponse != null)
			{
				iResponse(res);
			}
		};
	}

	private void LogCallback(string condition, string stackTrace, LogType type)
	{
		if ( type != LogType.Exception && type != LogType.Error )
			return;
	
		// While disconnected, the log is dropped and a new connection to the address from the last
		// Connect is started.
		if (!mNetManager.isConnect)
		{
			mNetManager.Disconnect();
			mNetManager.Connect( mIP, mPort );
			return;
		}

		try
		{
            if( OnFormatRequest != null )
            {
                mFormat = OnFormatRequest();
            }
            // With the default format and frame 42, the text is the condition, a newline, then the
            // stack trace ending in "Message ID : 42" and a newline.
            string content = string.Format( mFormat,condition, stackTrace + "Message ID : "+ Time.frameCount+ "\n");
            SendMessage(content);
            if (OnSendLog != null)
			{
                OnSendLog(Time.frameCount.ToString());
			}
		}
		catch
		{
			// Any failure while formatting or sending drops the connection, so the next error
			// takes the reconnect path above.
			mNetManager.Disconnect();
		}
	}

	public void SendMessage(string iMessage)
	{ 
		StringPacket tPacket = new StringPacket
		{
			message = iMessage
		};
		mNetManager.SendPacket( tPacket );
	}

	public void SendScreenShot(string iName , Texture2D iScreenShot)
	{ 
		var tData = iScreenShot.EncodeToPNG ();
		ScreenShotPacket tPacket = new ScreenShotPacket
		{
			screenShot = tData,
			name = iName
			
		};
		mNetManager.SendPacket( tPacket );
	}
}
