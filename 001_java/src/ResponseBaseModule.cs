/*
 * Unpacks a MSG_PACK_RESPONSE_TO_CLIENT message holding the request and the response packets, and
 * hands them to the subclass's OnMessageHandle keyed by the response's packetType.
 */
using UnityEngine;

public abstract class ResponseBaseModule : LogicBaseModule
{
    protected ResponseBaseModule()
    {
    }
    public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case (int)NET_LOGIC_MESSAGE.MSG_PACK_RESPONSE_TO_CLIENT:
                // Exactly two arguments are required, the request first and then the response. A
                // null response is dropped, while a null request still passes through.
                if (iObject.Length != 2)
                    break;
                GamePacket _SendPacket = iObject[0] as GamePacket;
                GamePacket _ResPacket = iObject[1] as GamePacket;
                if (_ResPacket == null)
                    break;
                OnMessageHandle(_ResPacket.packetType, _SendPacket, _ResPacket);
                break;
        }
    }
    protected abstract void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket);
}
