/// <summary>
/// Enum whose order LangButton.SetSprite uses, via an int cast, to pick a flag.
/// </summary>
public class Languages
{
    public enum Language {English, Russian, Spanish, Portuguese, Italian};
}
