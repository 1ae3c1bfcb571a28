/*
 * Stores script rows in a Unity asset. GirlScriptInfoz owns an array of GirlScriptInfozData rows
 * and the sheet and worksheet names, and its OnEnable turns a null array into an empty one. Each
 * row holds nine integers and one string, exposed through properties that read and write the
 * backing fields with no checks.
 */
using UnityEngine;
using System;

[Serializable]
public class GirlScriptInfoz : ScriptableObject
{
	public GirlScriptInfozData[] dataArray;

	[SerializeField, HideInInspector] 	public string	sheetName		= string.Empty;
	[SerializeField, HideInInspector]	public string	worksheetName	= string.Empty;
						[ExposeProperty]	public string	SheetName		{ get { return sheetName; } set { sheetName = value; } }
						[ExposeProperty]	public string	WorksheetName	{ get { return worksheetName; } set { worksheetName = value; } }



    

    private void OnEnable() 
    {
        // A populated array is left alone and only null becomes a zero-length array, so a loop
        // over dataArray simply runs zero times on an empty asset.
        if( dataArray == null )
        {
            this.dataArray = new GirlScriptInfozData[0];
        }
    }
}

[Serializable]
public class GirlScriptInfozData {

	[SerializeField]	private	int	naddfavorability;
	[SerializeField]	private	int	nbgdirection;
	[SerializeField]	private	int	neffectidx;
	/// <summary>
	/// nFirstTimeJumpScriptIdx, nJumpScriptIdx and nEffectIdx are bare ints. Nothing here checks
	/// that they match any row's nIdx, so a lookup by them must handle a missing match.
	/// </summary>
	[SerializeField]	private	int	nfirsttimejumpscriptidx;
	[SerializeField]	private	int	nidx;
	[SerializeField]	private	int	njumpscriptidx;
	[SerializeField]	private	int	nsatisfaction;
	[SerializeField]	private	int	nspeaker;
	[SerializeField]	private	int	ntype;
	[SerializeField]	private	string	szscript;

									[ExposeProperty]	public	int	nAddFavorability	{ get { return naddfavorability; } set { naddfavorability = value; } }
									[ExposeProperty]	public	int	nBgDirection	{ get { return nbgdirection; } set { nbgdirection = value; } }
									[ExposeProperty]	public	int	nEffectIdx	{ get { return neffectidx; } set { neffectidx = value; } }
									[ExposeProperty]	public	int	nFirstTimeJumpScriptIdx	{ get { return nfirsttimejumpscriptidx; } set { nfirsttimejumpscriptidx = value; } }
									[ExposeProperty]	public	int	nIdx	{ get { return nidx; } set { nidx = value; } }
									[ExposeProperty]	public	int	nJumpScriptIdx	{ get { return njumpscriptidx; } set { njumpscriptidx = value; } }
									[ExposeProperty]	public	int	nSatisfaction	{ get { return nsatisfaction; } set { nsatisfaction = value; } }
									[ExposeProperty]	public	int	nSpeaker	{ get { return nspeaker; } set { nspeaker = value; } }
									[ExposeProperty]	public	int	nType	{ get { return ntype; } set { ntype = value; } }
									[ExposeProperty]	public	string	szScript	{ get { return szscript; } set { szscript = value; } }
}
