/// <summary>
/// Languages the string tables carry; LanguageData.PostFix maps each to its column suffix.
/// </summary>
public enum Language
{
    Kor = 0,
    Japanese,
    English,
    Chinese,
    Russian,
}
