/// <summary>
/// Tutorial hint shown after a result animation; the number is the tutorial step it belongs to.
/// </summary>
public enum Tutorial
{
    Tutorial_None = 0,
    Tutorial_4 = 4,
    Tutorial_5 = 5,
}
