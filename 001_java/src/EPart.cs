public enum ePart
{
    /// <summary>
    /// Values count up from 0 in the order listed, so Part1 is 0 and Part3 is 2.
    /// </summary>
    Part1,  ///配置1
    Part2,  ///配置2
    Part3,  ///配置3
    Hou = Part1,  ///後排, the first slot
    Qian = Part3, ///前排, the last slot
}
