/// <summary>
/// The social platforms the share buttons name (SocialPlatformData.socialPlatform), under
/// eSocialPlatform's numbers.
/// </summary>
public static class SocialManager
{
    public enum type
    {
        None = eSocialPlatform.NULL,
        Facebook = eSocialPlatform.FB,
    }
}
