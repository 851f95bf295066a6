/// <summary>
/// Nickname from two word lists of the nickname table (NAME_1, NAME_2): one random word of each,
/// joined. A list is one comma-separated text.
/// </summary>
public class NicknameGenerator1 : INicknameGenerator
{
    private string[] firstWords;
    private string[] secondWords;

    public NicknameGenerator1(string iFirstWords, string iSecondWords)
    {
        firstWords = SplitWords(iFirstWords);
        secondWords = SplitWords(iSecondWords);
    }

    public string Next()
    {
        return Pick(firstWords) + Pick(secondWords);
    }

    /// <summary>The non-empty, trimmed entries of a comma-separated text.</summary>
    public static string[] SplitWords(string iText)
    {
        if (string.IsNullOrEmpty(iText))
            return new string[0];
        return System.Array.FindAll(System.Array.ConvertAll(iText.Split(','), w => w.Trim()), w => w.Length > 0);
    }

    /// <summary>A random entry, or "" for an empty list.</summary>
    public static string Pick(string[] iWords)
    {
        return iWords.Length == 0 ? string.Empty : iWords[UnityEngine.Random.Range(0, iWords.Length)];
    }
}
