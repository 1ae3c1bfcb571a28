using UnityEngine;

/// <summary>
/// Base of a component that exists once. Instance finds the one in the scene, or makes a
/// GameObject named after the class that is kept across scene loads; OnDestroy of the derived
/// class still runs when it goes.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    Object.DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
