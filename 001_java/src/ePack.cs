/// <summary>
/// Pack id values: NONE marks an empty slot (pack_equip_id / pack_card_id).
/// </summary>
public enum ePack
{
    NONE = -1,
}
