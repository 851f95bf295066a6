/*
 * Base type for every message, holding the header fields size and packetType. The constructor sets
 * packetType by parsing the runtime class name as a PacketType member, so subclasses never set it
 * themselves.
 */
using System;
using CustomLitJson;
using TelnoRa.Framework;
using UnityEngine;
using TelnoRa.Framework.Utility;

//所有包的父包
public class GamePacket : CacheBase
{
    //包总长[位1和位2]
    public short size;

    /// <summary>
    /// 自动添加包头封装
    /// </summary>
    [NetConvertType(typeof(short))]
    public PacketType packetType;

    /// <summary>
    /// Enum.Parse throws ArgumentException when no PacketType member matches the class name, so
    /// each subclass needs a matching enum entry.
    /// </summary>
    public GamePacket()
    {
        // 数据收到后会反序列化实体, 该构造器会执行
        packetType = (PacketType) System.Enum.Parse(typeof(PacketType), this.GetType().ToString());
    }
}
