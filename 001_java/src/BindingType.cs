/// <summary>
/// NONE is 0, so an unset field of this type reads as no binding.
/// </summary>
public enum BindingType
{
    NONE,
    FB,
    TWITTER,
    WEIBO,
}
