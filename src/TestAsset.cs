/*
 * Singleton MonoBehaviour that Awake registers as TestAsset.Instance. Its coroutine waits for card
 * data, then loads each girl texture by index, one per frame, and logs an error for any load that
 * returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestAsset : MonoBehaviour
{
	private static TestAsset __instance = null;
	
	public static TestAsset Instance
	{
		get
		{
			return __instance;
		}
	}
	
	private int i;
	private int j;
	
	private Texture texture;
	
	private void Awake()
	{
		__instance = this;
		
		i = 0;
		j = 0;
	}
	
	void Start()
	{
	}

	void Update()
	{
	}
	
	public void StartTest()
	{
	}
	
	/// <summary>
	/// Polls at each end of frame until GameData.playingCards exists and holds at least one entry,
	/// so Size is meaningful for the loop.
	/// </summary>
	private IEnumerator CheckGirlTexture()
	{
		while( GameData.playingCards == null || GameData.playingCards.Size <= 0 )
		{
			yield return new WaitForEndOfFrame();
		}
		
		DebugEx.Log("=======================================================================");
		DebugEx.Log("===================== Begin of CheckGirlTexture() =====================");
		DebugEx.Log("=======================================================================");		
		
		// i is a field, so the index survives across yields; with Size 3 it loads indices 0, 1 and
		// 2.
		for( i = 0; i < GameData.playingCards.Size; i++ )
		{
			texture = ResourceManager.Instance.LoadGirlTexture(i);
			if( texture == null )
			{
				DebugEx.LogError( string.Format("Girl Idx = {0} : Texture error.", i) );
			}
			
			// Yields between loads so each texture load falls in its own frame.
			yield return new WaitForEndOfFrame();
			
		}
		
		DebugEx.Log("=======================================================================");
		DebugEx.Log("====================== End of CheckGirlTexture() ======================");
		DebugEx.Log("=======================================================================");
		
		yield return null;
		
	}
	
}
