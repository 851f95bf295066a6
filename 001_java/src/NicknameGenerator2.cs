/// <summary>
/// Nickname from the nickname table's NAME_3 words, a symbol (WORD_SYMBOL) and a character
/// (WORD_CHAR): one random entry of each, in that order. A list is one comma-separated text.
/// </summary>
public class NicknameGenerator2 : INicknameGenerator
{
    private string[] names;
    private string[] symbols;
    private string[] chars;

    public NicknameGenerator2(string iNames, string iSymbols, string iChars)
    {
        names = NicknameGenerator1.SplitWords(iNames);
        symbols = NicknameGenerator1.SplitWords(iSymbols);
        chars = NicknameGenerator1.SplitWords(iChars);
    }

    public string Next()
    {
        return NicknameGenerator1.Pick(names) + NicknameGenerator1.Pick(symbols) + NicknameGenerator1.Pick(chars);
    }
}
