/// <summary>
/// Suggests player nicknames (the name screens call Next for each new suggestion).
/// </summary>
public interface INicknameGenerator
{
    string Next();
}
