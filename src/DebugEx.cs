using UnityEngine;

/// <summary>
/// The game's log calls, passed on to UnityEngine.Debug.
/// </summary>
public static class DebugEx
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    /// <summary>
    /// Logs one value while tracing.
    /// </summary>
    public static void Var(object value)
    {
        Debug.Log(value);
    }
}
