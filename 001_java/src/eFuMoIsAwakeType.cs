/// <summary>
/// Four states, 0 to 3, combining awake or common with open or not.
/// </summary>
public enum eFuMoIsAwakeType
{
    CommonNoOpen = 0,
    AwakeNoOpen,
    AwakeAndOpen,
    CommonAndOpen
}
