using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// facebook favor btn 를 언어(국가)에 따라 변경
/// </summary>
public class FacebookBtnFavor : MonoBehaviour {

	static Dictionary<string, int> ana;
	
	void Start () 
	{
		UISprite sprite = GetComponent<UISprite>();
		// Does nothing when this object has no UISprite.
		if (sprite != null) {
			switch (GlobalVariables.areaCode) {
				case "KR":
					sprite.spriteName = "ms_facebook_share2";
					break;
				case "JP":
					sprite.spriteName = "ms_facebook_share3";
					break;
				case "VN":
					sprite.spriteName = "ms_facebook_share4";
					break;
				// Any other area code, including null, gets an empty sprite name.
				default:
					sprite.spriteName = string.Empty;
					break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
