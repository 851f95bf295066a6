/*
 * Message data for dialogs: BaseMsg carries a priority and message type and doubles as an
 * IComparer that orders messages by priority, highest first. MsgMember adds the text, icon,
 * button-command and resource fields a dialog message shows, and MsgListMember groups messages in
 * an ArrayList together with show and close counters and status flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class BaseMsg :  IComparer{
	
	public int priority;
	public MsgType msgType = MsgType.Null;

    public BaseMsg()
    {}

    /// <summary>
    /// Both arguments must be BaseMsg; priorities are compared as floats, so sorting an ArrayList
    /// with this comparer puts priority 5 ahead of 2, and equal priorities return 0.
    /// </summary>
    int IComparer.Compare(Object touchA, Object touchB) 
    {
        float fa = (touchA as BaseMsg).priority;
        float fb = (touchB as BaseMsg).priority;
        if (fa > fb)
        {
            return -1;
        }
        else if (fa < fb)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
    


public class MsgMember : BaseMsg {
	
	public string title = string.Empty;
	public string itemIcon =  string.Empty;
	public string qualityFrame = string.Empty;
    public string iconNameText = string.Empty;
	public string content = string.Empty;
    public string tip_content = string.Empty;
	public string buttonText = string.Empty;
	public string buttonCmd = string.Empty;
	public string cancelText = string.Empty;
	public string cancelCMD = string.Empty;
    public bool isUseCancel = false;
    public string newFunctionName = string.Empty;
    public string FunctionIconAsset = string.Empty;
    public string content2 = string.Empty;
    //用來存補充體力的物品
    public int sourceNotEnough_id = 0;
    public int sourceNotEnoughNum = 0;
    public int supplyEcoinNum = 0;

    public AnimationEffectType animaType = AnimationEffectType.None;

    /// <summary>
    /// 解码,重新覆写ToString
    /// </summary>
    /// <returns>解码後的字串</returns>
    public override string ToString()
    {
        // Formatting is left to TeldatiaDebug.ToString, which receives the whole message object.
        return TeldatiaDebug.ToString(this);
    }
}

public class MsgListMember {
	
    public int showCount = 0;
    public int closeCount = 0;
	public ArrayList msgList = new ArrayList();
	public bool lockStatus = false;
    public bool nowStatus = true;
}
