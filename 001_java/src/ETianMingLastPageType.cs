//天命上一個頁面的目的
public enum eTianMingLastPageType
{
    /// <summary>
    /// Max follows SectionPage and is 3, one past the last real page.
    /// </summary>
    BookPage = 0,       //章節列表
    ChapterPage = 1,    //區域列表
    SectionPage = 2,
    Max,
}
