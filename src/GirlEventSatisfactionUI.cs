/*
 * Shows a satisfaction row: the name followed by a colon, and a row of icons in which the first
 * satisfaction icons are filled and the rest are empty. Reset clears the name and hides every
 * icon, and Init makes them all visible again.
 */
using UnityEngine;

public class GirlEventSatisfactionUI : MonoBehaviour {

	public UISprite[] satisfactionSpriteList;

	public UILabel satisfactionLabel;

	private readonly string satifactionSpriteName = "MS_Love_bt1";
	private readonly string emptySatisfactionSpriteName = "ms_love_bt6";

	public void Reset() {
		satisfactionLabel.text = string.Empty;
		
		for(int i = 0; i < satisfactionSpriteList.Length; i++) {
			satisfactionSpriteList[i].spriteName = emptySatisfactionSpriteName;
			// Hidden icons stay hidden until the next Init.
			satisfactionSpriteList[i].gameObject.SetActive(false);
		}
	}

	public void Init(string satisfactionName, int satisfaction) {
		satisfactionLabel.text = satisfactionName + ":";

		// Values above the sprite count are capped; zero or below shows all icons as empty.
		int satisfactionSpriteListMax = Mathf.Clamp(satisfaction, 0, satisfactionSpriteList.Length);

		for(int i = 0; i <  satisfactionSpriteListMax; i++) {
			satisfactionSpriteList[i].spriteName = satifactionSpriteName;
			satisfactionSpriteList[i].gameObject.SetActive(true);
		}

		// With five icons and a satisfaction of 3, icons 0 to 2 are filled and icons 3 and 4 are
		// empty, and all five are visible.
		for (int i = satisfactionSpriteListMax ; i < satisfactionSpriteList.Length; i++) {
			satisfactionSpriteList[i].spriteName = emptySatisfactionSpriteName;
			satisfactionSpriteList[i].gameObject.SetActive(true);
		}
	}
}
