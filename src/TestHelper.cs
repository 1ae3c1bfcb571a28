using UnityEngine;

/// <summary>
/// 강제 상태 테스트를 위한 Helper
/// </summary>
public class TestHelper : MonoBehaviour 
{
	public TestHelper() {}

	// singleton 구조
	private static TestHelper __instance = null;
	/// <summary>
	/// Creates a GameObject named "TestHelper" with this component when no object of that name is
	/// found; Find sees only active objects.
	/// </summary>
	public static TestHelper Instance
	{
		get 
		{
			// Null이거나 없으면 강제 구동
			if( __instance == null || GameObject.Find("TestHelper") == null )
			{
				GameObject go = GameObject.Find("TestHelper");
				
				if( go == null )
				{				
					go = new GameObject("TestHelper");
					go.AddComponent<TestHelper>();
					__instance = go.GetComponent<TestHelper>();
				}
			}
			
			return __instance;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public bool CheckUIString()
	{
		return LanguageData.CheckUIString();
	}
}
