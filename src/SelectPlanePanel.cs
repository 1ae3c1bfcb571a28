/*
 * Highlights one of three nation flags for the camp chosen by SetCamp (0 axis, 1 allied), reusing
 * SelectCampPanel's name templates.
 */
using System;
using UnityEngine;

public class SelectPlanePanel : MonoBehaviour
{
	public UISprite[] imgFlags;
	private string[] flags;
	
	public void SetCamp (int camp)
	{
		// Any other camp value keeps the previously set templates.
		switch (camp) 
		{
		case 0:
			flags = SelectCampPanel.flagAxis;
			break;
		case 1:
			flags = SelectCampPanel.flagAllied;
			break;
		}
		Select(0);
	}
	
	private void OnBtnFirst ()
	{
		Select(0);
	}

	private void OnBtnSecond ()
	{
		Select(1);
	}

	private void OnBtnThird ()
	{
		Select(2);
	}

	private void Select(int index)
	{
		for (int i=0; i<3; ++i)
		{
			// 1 marks the chosen flag and 2 marks the others, as in SelectCampPanel.
			imgFlags[i].spriteName = String.Format(flags[i], (index == i) ? 1:2);
		}
	}
}
