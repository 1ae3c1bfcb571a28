using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Affection state for one character; -1 means nothing set or done yet.
/// </summary>
public class _Girl : Protocol
{
	public int nGirlIdx 							= -1;
	public int nFavor 								= 0; //호감도
	public long nLastDate 							= 0;
	public int nLastEventIdx 						= -1; //마지막으로 진행한 이벤트
	public int nLastLocationIdx 					= -1; //마지막으로 진행한 장소
	public int nLastGiftIdx 						= -1; //마지막으로 진행한 선물
		
	/// <summary>
	/// Counters keyed by string index so they map directly to JSON objects.
	/// </summary>
	public Dictionary<string, _GirlEvent> GirlEvent = new Dictionary<string, _GirlEvent>();
	public Dictionary<string, _GirlDate> GirlDate 	= new Dictionary<string, _GirlDate>();
	public Dictionary<string, _GirlGift> GirlGift 	= new Dictionary<string, _GirlGift>();
}

public class _GirlEvent :Protocol //이벤트 횟수 증가
{
	public int nEventIdx = -1; //이벤트 번호
	public int nCount; //카운트.
}

public class _GirlDate :Protocol //데이트 횟수 증가
{
	public int nLocationIdx = -1;
	public int nCount = 0; //데이트 카운트
	/// <summary>
	/// Affection gained from this date location.
	/// </summary>
	public int nValue = 0; //호감도 증가
}

public class _GirlGift :Protocol //선물 횟수 증가
{
	public int nGiftIdx = -1; // 선물 번호
	public int nCount; //선물 횟수
}
