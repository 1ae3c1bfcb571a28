/// <summary>
/// PlayerPrefs키를 정리했을 때 연관이 있는 소스.
/// </summary>
 
public class PlayerPrefsKeys {
	/// <summary>
	/// This string is the stored key. Renaming it loses values already saved under it.
	/// </summary>
	public static string RefreshAchievement					= "RefreshAchievement";
}
