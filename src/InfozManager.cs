/*
 * Holds lists of ScriptableObject data assets; Version reads nInfozVersion from the first
 * GlobalInfo in infozList's first row, else 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfozManager : ScriptableObject {
	public List<ScriptableObject> infozList;
	public List<ScriptableObject> stringInfozList;
	
	/// <summary>
	/// Version取得
	/// </summary>
	public int Version { get { for(int i = 0; i < infozList.Count; ++i){ if((infozList[i] as GlobalInfo) != null) return (infozList[i] as GlobalInfo).dataArray[0].nInfozVersion; } return 0; } }
}
