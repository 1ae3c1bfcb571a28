using UnityEngine;

/// <summary>
/// One dispatch mission slot as exchanged with the server.
/// </summary>
public class _ExploreMission : Protocol
{
	/// <summary>
	/// Mission index, the number that identifies the dispatch mission.
	/// </summary>
	public int  nIdx 					= 0; //파견임무 인덱스, number
	public long nStartTime 				= 0;
	public long nTime 					= 0;
	/// <summary>
	/// Inventory index of the card assigned to this mission.
	/// </summary>
	public int  nUseCardInvenIdx 		= 0; //인벤토리 카드 인덱스
}
