// Stand-in for Prime31 Google IAB's GoogleSkuInfo: the details of one product on sale (the game only counts them).
public class GoogleSkuInfo
{
}
