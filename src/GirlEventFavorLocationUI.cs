/*
 * Fills one location row with a name and heart sprites, where the first favor sprites use the on
 * sprite and the rest the off sprite. Reset hides every sprite, and Init makes all of them visible
 * again.
 */
using UnityEngine;

public class GirlEventFavorLocationUI : MonoBehaviour {

	public UISprite[] favorSpriteList;

	public UILabel locationName;

	private readonly string favorOnSpriteName = "ms_love_bt4on";
	private readonly string favorOffSpriteName = "ms_love_bt4off";



	public void Reset() {
		locationName.text = string.Empty;

		for (int i = 0; i < favorSpriteList.Length; i++) {
			favorSpriteList[i].spriteName = favorOffSpriteName;
			favorSpriteList[i].gameObject.SetActive(false);
		}
	}

	public void Init(string locationName, int favor) {

		this.locationName.text = locationName;

		// A favor above the sprite count is capped at the count.
		int favorSpriteListMax = Mathf.Min(favorSpriteList.Length, favor);

		for(int i = 0; i < favorSpriteListMax; i++) {
			favorSpriteList[i].spriteName = favorOnSpriteName;
			favorSpriteList[i].gameObject.SetActive(true);
		}

		for(int i = favorSpriteListMax; i <favorSpriteList.Length; i++) {
			favorSpriteList[i].spriteName = favorOffSpriteName;
			favorSpriteList[i].gameObject.SetActive(true);
		}
	}



}
