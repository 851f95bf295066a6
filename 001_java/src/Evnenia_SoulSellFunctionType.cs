/// <summary>
/// Selector of TeldatiaAdhesives for AdhesiveMainType.Evnenia_Main_SoulSell; no screen class of this group
/// exists, so it has no members.
/// </summary>
public enum Evnenia_SoulSellFunctionType
{
}
