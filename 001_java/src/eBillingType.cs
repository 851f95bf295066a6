/// <summary>
/// Billing channels numbered 1 to 5; zero has no member, and None is 5.
/// </summary>
public enum eBillingType
{
    Apple = 1,
    JBChannel = 2,
    Google = 3,
    Other = 4,
    None = 5
}
