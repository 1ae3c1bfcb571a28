/*
 * Holds one advertised app parsed from an ampersand-separated record of name, key, icon name,
 * introduction and integer reward, in that order.
 */
using System;
using UnityEngine;

public class adItem {
	public string Name;
	public string AppKey;
	public string IconName;
	public string Introduce;
	
	public string a_Detail;
	public int a_Reward;
	public Texture2D Texture;
	
	public adItem(string data) {
		string[] DataArray = data.Split('&');
		Name = DataArray[0];
		AppKey = DataArray[1];
		IconName = DataArray[2];
		Introduce = DataArray[3];
		a_Reward = int.Parse(DataArray[4]);
	}
}
