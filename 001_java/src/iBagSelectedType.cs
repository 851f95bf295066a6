public enum iBagSelectedType
{
    /// <summary>
    /// None is -1, outside the item filters, which run from 0 to 3.
    /// </summary>
    None = -1,
    ALLItem = 0,
    all = ALLItem,  //the bag title's name for the unfiltered tab
    boxItem = 1,
    useItem = 2,
    normalItem = 3,
}
