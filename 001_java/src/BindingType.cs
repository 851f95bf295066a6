/// <summary>
/// NONE is 0, so an unset field of this type reads as no binding.
/// </summary>
public enum BindingType
{
    NONE,
    FB,
    TWITTER,
    WEIBO,
    BTYPE_GUEST = NONE,         // no account bound: a guest (Evnenia_Store_GoodsContent)
    FacebookBinding = FB,       // (Evnenia_Setting_Player)
}
