/// <summary>
/// Hands out one shared T per type argument, built once by the nested class's static initializer.
/// </summary>
public class SingletonCommon<T> where T : class, new()
{
    private class SingletonCreator
    {
        internal static readonly T instance = new T();
    }
    public static T Instance
    {
        get
        {
            return SingletonCreator.instance;
        }
    }
    /// <summary>
    /// Private, so this wrapper itself is never created; only T is.
    /// </summary>
    private SingletonCommon()
    {
    }
}
