/// <summary>
/// Lazily creates one shared instance that passes each Message to every registered IShowMsg in the
/// order added, starting with a LogShowMsg from the constructor. The static add and remove go
/// through getInstance, so they create it if needed; Serialize does nothing and Deserialize returns
/// null.
/// </summary>
public class MsgCenter : IMsgSerialization
{
    private static MsgCenter instance;

    private java.Vector<IShowMsg> showMsgDelegate = new java.Vector<IShowMsg>();

    private MsgCenter()
    {
        showMsgDelegate.add(new LogShowMsg());
    }

    public static MsgCenter getInstance()
    {
        if (instance == null)
        {
            instance = new MsgCenter();
        }

        return instance;
    }

    public static void addDelegate(IShowMsg showMsg)
    {
        getInstance().showMsgDelegate.add(showMsg);
    }

    public static void removeDelegate(IShowMsg showMsg)
    {
        getInstance().showMsgDelegate.remove(showMsg);
    }

    public void showMsg(Message msg)
    {
        for (int i = 0; i < showMsgDelegate.size(); i++)
        {
            showMsgDelegate.get(i).showMsg(msg);
        }
    }

    public void Serialize(Message msg, System.IO.Stream stream)
    {
    }

    public Message[] Deserialize(System.IO.Stream io)
    {
        return null;
    }



}
