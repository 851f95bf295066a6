/// <summary>
/// Kinds of the item table (ItemData.type). Type 1 items are the ones a player opens or uses from
/// the bag (the bag title splits them by openEffectType); type 2 are value items.
/// </summary>
public static class ItemSource
{
    public enum ItemType
    {
        Box = 1,
    }
}
