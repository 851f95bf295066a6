/// <summary>
/// Store business categories whose premium-currency purchases are credited on the reply
/// (StoreResponseModule); other business types get the currency later (by mail).
/// </summary>
public enum eStoreCategory
{
    ECoinCategory = 0,
    VIPCategory = 1,
    VIPCustomService = 2,
    ExchangeCategory = 3,
}
