using UnityEngine;

/// <summary>
/// 리소스에 있는 infoz 파일을 읽어서 데이터로 변환하여 저장해둠
/// </summary>
public class InfozHelper : MonoBehaviour 
{	
	// Stageinfoz를 한번만 읽어서 저장해 둠
	static private StageInfoz __stageInfoz;

	// singleton 구조
	private static InfozHelper __instance = null;
	/// <summary>
	/// Set only in Awake, so this is null until an InfozHelper wakes, and the last one to wake
	/// wins.
	/// </summary>
	public static InfozHelper Instance
	{
		get {	return __instance;	}
	}
	
	void Awake()
	{
		__instance = this;
	}
	
	public void SetStageInfoz( StageInfoz infoz )
	{
		__stageInfoz = infoz;
	}
	
	/// <summary>
	/// Returns the first entry matching both mission type and stage number, or null if none does.
	/// SetStageInfoz must have been called first.
	/// </summary>
	public StageInfozData GetStageInfo( int missionType, int stage )
	{
		for( int i = 0; i < __stageInfoz.dataArray.Length; i++ )
		{
			if( (__stageInfoz.dataArray[i].nMissionType == missionType)
			    &&(__stageInfoz.dataArray[i].nStageNum == stage) )
			{
				return __stageInfoz.dataArray[i];
			}			
		}
		
		return null;
	}
	
	// 카드속성으로 출격가능한지 체크
	public bool CanSally( StageInfozData stageInfozData, int playingCardIdx )
	{
		PlayingCardInfozData playingCard = GameData.playingCards.GetPlayingCard(playingCardIdx);
		return CanSally (stageInfozData, playingCard);
	}
	
	// 카드속성으로 출격가능한지 체크
	public bool CanSally( StageInfozData stageInfozData, PlayingCardInfozData playingCardInfozData )
	{	
		// A missing stage or card counts as allowed. Otherwise element and attack type are checked
		// separately, and a zero entry flag for either forbids entry.
		if( stageInfozData == null || playingCardInfozData == null )
		{
			return true;
		}		
		
		// EnterElementalType_Fire			= 1,
		// EnterElementalType_Nature		= 2,
		// EnterElementalType_Water			= 3,
		// EnterElementalType_Light			= 4,
		// EnterElementalType_Darkness		= 5,
		switch (playingCardInfozData.nElementalType)
		{
			// Element values outside 1 to 5 skip this check.
			case 1:
				// EnterElemental - Fire
				if( stageInfozData.nEnterFire == 0 )
					return false;
				break;
		
			case 2:
				// EnterElemental - Nature
				if( stageInfozData.nEnterWood == 0 )
					return false;
				break;
		
			case 3:
				// EnterElemental - Water
				if( stageInfozData.nEnterWater == 0 )
					return false;
				break;
		
			case 4:
				// EnterElemental - Light
				if( stageInfozData.nEnterLight == 0 )
					return false;
				break;
			
			case 5:
				// EnterElemental - Darkness
				if( stageInfozData.nEnterDark == 0 )
					return false;
				break;
		}
		
		// EnterType_ShortRange				= 0,					
		// EnterType_LongRange				= 1,		
		// EnterType_AllCrash				= 3,
		// EnterType_Defence				= 6,					

		switch( playingCardInfozData.nType )
		{
			// Type values other than 0, 1, 3 and 6 skip this check.
			case 0:
				// EnterType - ShortRange
				if( stageInfozData.nEnterSF == 0 )
					return false;					
				break;
			
			case 1:
				// EnterType - LongRange
				if( stageInfozData.nEnterNF == 0 )
					return false;					
				break;
			
			case 3:
				// EnterType - AllCrash
				if( stageInfozData.nEnterAC == 0 )
					return false;					
				break;
			
			case 6:
				// EnterType - Defencd
				if( stageInfozData.nEnterDB == 0 )
					return false;	
				break;
		}
		
		return true;
	}
}
