/// <summary>
/// Item IDs the commands name by purpose.
/// </summary>
public static class ItemID
{
    /// <summary>What calling the VIP cat trader is paid with: ECoin.</summary>
    public const int VipCat_Zeny = GameItemList.Item_ECoin;
}
