/// <summary>
/// Two quality levels at 1 and 3; 0 and 2 have no member.
/// </summary>
public enum eCellPhoneQuality
{
    Low_Quality = 1,
    High_Quality = 3
}
