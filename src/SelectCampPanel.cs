/*
 * Highlights one of six nation flags and the matching camp banner. Nations 0 to 2 index the axis
 * names and 3 to 5 the allied names through nation%3. Each name template takes 1 for the
 * highlighted sprite and 2 otherwise, so SetFlag(4) first sets every flag to its 2 form, then sets
 * the second allied flag to "flag_us1".
 */
using System;
using UnityEngine;

public class SelectCampPanel : MonoBehaviour
{
	public UISprite[] imgFlagAxis;
	public UISprite[] imgFlagAllied;
	public static string[] flagAxis = new string[]{"flag_ger{0}", "flag_japan{0}", "flag_Italy{0}"};
	public static string[] flagAllied = new string[]{"flag_uk{0}", "flag_us{0}", "flag_SovietUnion{0}"};
	
	void Start ()
	{
		SetFlag(0);
	}

	void OnBtnAxis ()
	{
		SetFlag(0);
	}

	void OnBtnAllied ()
	{
		SetFlag(3);
	}

	void OnBtnGer ()
	{
		SetFlag(0);
	}

	void OnBtnJap ()
	{
		SetFlag(1);
	}

	void OnBtnIta ()
	{
		SetFlag(2);
	}

	void OnBtnUK ()
	{
		SetFlag(3);
	}

	void OnBtnUSA ()
	{
		SetFlag(4);
	}

	void OnBtnSov ()
	{
		SetFlag(5);
	}
	
	void SetFlag(int nation)
	{
		bool axis = nation < 3;
		for (int i=0; i<3; ++i)
		{
			imgFlagAxis[i].spriteName = String.Format(flagAxis[i], 2);
			imgFlagAllied[i].spriteName = String.Format(flagAllied[i], 2);
		}
		if (axis)
		{
			imgFlagAxis[nation].spriteName = String.Format(flagAxis[nation], 1);
		}
		else
		{
            imgFlagAllied[nation%3].spriteName = String.Format(flagAllied[nation%3], 1);
		}
		// Index 3 of each sprite array holds a camp banner rather than a nation, so both arrays
		// need four entries.
		imgFlagAxis[3].spriteName = axis ? "flag_allies1" : "flag_allies2";
		imgFlagAllied[3].spriteName = axis ? "flag_Axis2" : "flag_Axis1";
	}
}
