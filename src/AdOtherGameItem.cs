/*
 * Shows one entry of AdCrossShock.Instance.adList as a list row; idx locates the entry, and appKey
 * is sent when the install button is clicked, with a loading spinner held until WaitResponse
 * clears.
 */
using UnityEngine;
using System.Collections;

public class AdOtherGameItem : cUIScrollListBase {

	public UITexture	textureIcon;
	public UILabel		labelName;
	public UILabel		labelDesc;
	public UIButton		btnInstall;

	public UISprite		spriteBtnIcon;
	public UILabel		labelBtnValue;

	[HideInInspector]
	public int			idx;

	[HideInInspector]
	public string		appKey;

	
	void Update() {
		// Retried each frame while the icon is empty, so a texture that arrives after the row was
		// filled still appears.
		if(textureIcon.mainTexture == null) {
			if( idx >= 0 && idx < AdCrossShock.Instance.adList.Count ) {
				textureIcon.mainTexture = AdCrossShock.Instance.adList[idx].Texture;
			}
		}
		
	}


	public void OnClickInstall() {
		DebugEx.Log("OnClickInstall");

		if( idx < 0 || idx >= AdCrossShock.Instance.adList.Count ) {
			DebugEx.Log("Invalid AdItem index.");
			return;
		}

		StartCoroutine( InstallEnumerator() );
	}

	IEnumerator InstallEnumerator() {
		LoadingSpinner.Instance.Show();
		AdCrossShock.Instance.Get_Click( appKey );
		while( AdCrossShock.Instance.WaitResponse ) {
			yield return new WaitForEndOfFrame();
		}
		LoadingSpinner.Instance.Hide();

		yield return null;
	}

}
