/*
 * Looks up NPC rows loaded through dataModule.LoadSourceData. Each method filters the whole loaded
 * array by NPC id with LINQ and returns one of three things: a random chat line for an id and
 * condition, all chat lines for an id, or the first NPC record for an id. Each method returns null
 * when the load gives nothing.
 */
using System.Linq;

public class NpcService : ServiceBase, INpcService
{
    /// <summary>
    /// 根据npcid以及条件随机一个数据
    /// </summary>
    public NpcChatData RandomNpcChatWithCondirion(eNPC iNPC, int iCondirion)
    {
        NpcChatData[] _Datas = dataModule.LoadSourceData<NpcChatData>();
        if (_Datas == null) return null;

        var _QueryDatas = from _Data in _Datas
                          where _Data.npc.npcID == (int)iNPC && _Data.condirion == iCondirion
                          select _Data;
        NpcChatData[] _EffectDatas = _QueryDatas.ToArray();

        int _Num = _EffectDatas.Length;
        // No row matches both the NPC id and the condition, so callers get null instead of an
        // empty result.
        if (_Num <= 0)
        {
            return null;
        }

        if (_Num == 1)
        {
            return _EffectDatas[0];
        }

        // Unity's integer Range excludes its upper bound, so with 3 matches the index is 0, 1 or
        // 2.
        int _RNum = UnityEngine.Random.Range(0, _Num);

        return _EffectDatas[_RNum];
    }

    public NpcChatData[] GetNpcChatDatas(eNPC iNPC)
    {
        NpcChatData[] _Datas = dataModule.LoadSourceData<NpcChatData>();
        if (_Datas == null) return null;

        var _QueryDatas = from _Data in _Datas
                          where _Data.npc.npcID == (int)iNPC
                          select _Data;
        NpcChatData[] _EffectDatas = _QueryDatas.ToArray();

        return _EffectDatas;
    }

    public NpcData GetNpcData(eNPC iNPC)
    {
        NpcData[] _Datas = dataModule.LoadSourceData<NpcData>();
        if (null == _Datas)
        {
            return null;
        }

        var _QueryDatas = from _Data in _Datas
                          where _Data.npcID == (int)iNPC
                          select _Data;
        // If several rows share an id, the first in loaded order wins; null is returned when none
        // match.
        NpcData _EffectData = _QueryDatas.FirstOrDefault();

        return _EffectData;
    }
}
