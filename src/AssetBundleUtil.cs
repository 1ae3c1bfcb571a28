/*
 * Builds bundle URLs by joining a platform-specific base location, the bundle name and a platform
 * suffix with the .unity3d extension. Only GetFullPath and GetOnlyPostfix are public, and the
 * suffix each picks for a platform matches, except that GetOnlyPostfix leaves out the extension.
 */
using UnityEngine;


/// <summary>
/// 에셋번들과관련된기능을|가진클래스
/// </summary>
public class AssetBundleUtil
{
	/// <summary>
	/// 플랫폼및플랫폼별로|나뉘는|디렉토리|레벨을전부|포함하는에셋을|불러오는|기능
	/// </summary>
	public static string GetFullPath(string assetName, string assetUrl)
	{
		return GetBaseUrl(assetUrl) + assetName + GetPostfix();
	}

    /// <summary>
    /// 운영체제의|댜이렉토리로|바로|접속하는|주소|
    /// </summary>
    private static string GetBaseUrl(string assetUrl)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return "file://" + Application.dataPath + @"/AssetBundles/";
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            return "http://assets.example/AssetBundles/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // A given assetUrl is used as-is, so it must end with a slash for the bundle name to
            // be appended as its own path segment.
            if (string.IsNullOrEmpty(assetUrl) == false)
            {
                return assetUrl;
            }
            return "file://" + Application.streamingAssetsPath + "/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (string.IsNullOrEmpty(assetUrl) == false)
            {
                return assetUrl + "5488/";
            }
            return "jar:file://" + Application.dataPath + "!/assets/";
        }
        // Any other platform falls back to the editor-style local AssetBundles folder; the web
        // player branch above ignores assetUrl.
        return "file://" + Application.dataPath + "/AssetBundles/";
    }

	/// <summary>
	/// 확장자
	/// </summary>
	private static string GetPostfix()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			return "_Default.unity3d";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return "_Android.unity3d";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return "_iPhone.unity3d";
		}
		return "_Default.unity3d";
	}

    public static string GetOnlyPostfix()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return "_Default";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return "_Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "_iPhone";
        }
        return "_Default";
    }
}
