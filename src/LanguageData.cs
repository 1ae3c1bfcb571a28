/*
 * Keeps static tables of localized strings read from StringInfoz assets, each table either a
 * dictionary keyed by szKey or a list indexed by row order. PreLoad fills only the UI table,
 * through GameData.LoadStringInfozFromResource. Load runs once, guarded by isLoaded. It clears and
 * refills the UI table from GameData.LoadStringInfoz and fills the other tables, except the
 * per-girl script strings, which GirlScriptString loads lazily. Each row contributes the column
 * for the current Language, which is set to Japanese on first read. Lookups log an error and
 * return string.Empty for a missing key or an out-of-range index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageData
{
	/// <summary>
	/// Current language; assigned only by InitLanguage and read through the Language property so it
	/// is initialised on first access.
	/// </summary>
	private static Language	language;

	/// <summary>
	/// Set at the start of Load so any later call returns at once; PreLoad neither reads nor sets
	/// it.
	/// </summary>
	private static bool		isLoaded = false;
	/// <summary>
	/// Whether InitLanguage has run; the Language getter checks it before returning the field.
	/// </summary>
	private static bool		IsInit	   = false;

	// UIString
	private static readonly string				uiStringInfozPath = "UIStringInfoz";
	/// <summary>
	/// UI strings by key; PreLoadUIString fills it first and LoadUIString clears and refills it
	/// when its asset loads.
	/// </summary>
	private static Dictionary<string, string>	uiStringDic = new Dictionary<string, string>();
	
	// MissionNameString
	private static readonly string				missionNameStringInfozPath = "MissionNameStringInfoz";
	private static Dictionary<string, string>	missionNameStringDic = new Dictionary<string, string>();
	
	// CardName
	private static readonly string				cardNameStringInfozPath = "CardNameStringInfoz";
	private static List<string>					cardNameStringList = new List<string>();

	// CardDesc
	private static readonly string				cardDescStringInfozPath = "CardDescStringInfoz";
	private static List<string>					cardDescStringList = new List<string>();

	// GirlName		
	private static readonly string				girlNameStringInfozPath = "GirlNameStringInfoz";
	private static List<string>					girlNameStringList = new List<string>();
	
	// AchievementTitleString
	private static readonly string				AchievementTitleStringInfozPath = "AchievementTitleStringInfoz";
	private static List<string>					achievementTitleStringList = new List<string>();

	// AchievementDescString
	private static readonly string				AchievementDescStringInfozPath = "AchievementDescStringInfoz";
	private static List<string>					achievementDescStringList = new List<string>();

	// PlayerTitleString
	private static readonly string				PlayerTitleStringInfozPath = "PlayerTitleStringInfoz";
	private static List<string>					playerTitleStringList = new List<string>();

	// PlayerTitleDescString
	private static readonly string				PlayerTitleDescStringInfozPath = "PlayerTitleDescStringInfoz";
	private static List<string>					playerTitleDescStringList = new List<string>();

	// RaidNameString
	private static readonly string				RaidNameStringInfozPath = "RaidNameStringInfoz";
	private static List<string>					raidNameStringList = new List<string>();

	// EnemyNameString
	private static readonly string				EnemyNameStringInfozPath = "EnemyNameStringInfoz";
	private static Dictionary<string, string>	enemyNameStringDict = new Dictionary<string, string>();

	// Tutorial
	private static readonly string				TutorialStringInfozPath = "TutorialStringInfoz";
	private static Dictionary<string, string>	tutorialStringList = new Dictionary<string, string>();

	// Fav Girl
	private static readonly string				FavGirlJobStringInfozPath = "FavGirlJobStringInfoz";
	private static Dictionary<string, string>	favGirlJobStringList = new Dictionary<string, string>();

	private static readonly string				FavGirlCharacterStringInfozPath = "FavGirlCharacterStringInfoz";
	private static Dictionary<string, string>	favGirlCharacterStringList = new Dictionary<string, string>();

	private static readonly string				FavGirlLocationStringInfozPath = "FavGirlLocationStringInfoz";
	private static Dictionary<string, string>	favGirlLocationStringDict = new Dictionary<string, string>();
	/// <summary>
	/// Built from the same asset as favGirlLocationStringDict, but kept by row order so a location
	/// can also be looked up by index.
	/// </summary>
	private static List<string>					favGirlLocationStringList = new List<string>();

	// Skill
	private static readonly string				ActiveSkillNameStringInfozPath = "ActiveSkillNameStringInfoz";
	private static List<string>					activeSkillNameStringList = new List<string>();

	private static readonly string				ActiveSkillDescStringInfozPath = "ActiveSkillDescStringInfoz";
	private static List<string>					activeSkillDescStringList = new List<string>();

	private static readonly string				PassiveSkillNameStringInfozPath = "PassiveSkillNameStringInfoz";
	private static List<string>					passiveSkillNameStringList = new List<string>();

	private static readonly string				PassiveSkillDescStringInfozPath = "PassiveSkillDescStringInfoz";
	private static List<string>					passiveSkillDescStringList = new List<string>();

	private static readonly string				WingmanNameStringInfozPath = "WingmanNameStringInfoz";
	private static List<string>					wingmanNameStringList = new List<string>();

	private static readonly string				WingmanDescStringInfozPath = "WingmanDescStringInfoz";
	private static List<string>					wingmanDescStringList = new List<string>();

	private static readonly string				GirlPresentStringInfozPath = "GirlPresentStringInfoz";
	private static List<string>					girlPresentStringList = new List<string>();

	/// <summary>
	/// The format pads the girl index to three digits, e.g. girl 7 gives
	/// Girl_007_ScriptStringInfoz.
	/// </summary>
	private static readonly string				GirlScriptStringInfozPathFormat = "Girl_{0:000}_ScriptStringInfoz";
	/// <summary>
	/// Script strings per girl index, filled on first request by GirlScriptString rather than by
	/// Load.
	/// </summary>
	private static Dictionary<int, List<string>>	girlScriptStrings = new Dictionary<int, List<string>>();

	private static readonly string	GameTipStringInfozPath = "GameTipStringInfoz";
	private static List<string>		gameTipStrings = new List<string>();
		



	// Server Msg
	private static readonly string				ServerMsgStringInfozPath = "ServerMsgStringInfoz";
	private static Dictionary<string, string>	serverMsgStrings = new Dictionary<string, string>();

	// Set Deck Name
	private static readonly string				SetDeckNameStringInfozPath = "SetDeckNameStringInfoz";
	private static List<string>					setDeckNameStrings = new List<string>();
	// Set Deck Type
	private static readonly string				SetDeckTypeStringInfozPath = "SetDeckTypeStringInfoz";
	private static List<string>					setDeckTypeStrings = new List<string>();




	

	
	/// <summary>
	/// Load UI
	/// </summary>
	public static void PreLoad()
	{
		// Fills only uiStringDic; Load later clears that table and refills it if
		// GameData.LoadStringInfoz returns its asset.
		DebugEx.Log("LanguageData.PreLoad()");

		PreLoadUIString();

		DebugEx.Log("Loaded successfully.");
	}
	
	/// <summary>
	/// LoadAll
	/// </summary>
	public static void Load()
	{
		// The flag is set before any table loads, so a second call returns even if an earlier call
		// threw partway through.
		if (isLoaded)
			return;
		
		isLoaded = true;
		
		// The list and dictionary loaders append without clearing, apart from the UI table, so
		// each must run exactly once, which the guard above ensures. Each loader reads Language,
		// so the first one triggers InitLanguage.
		LoadUIString();
		LoadMissionNameString();
		LoadCardNameString();
		LoadCardDescString();
		LoadRaidNameString();
		LoadGirlNameString();
		LoadEnemyNameString();
		LoadAchievementTitleString();
		LoadAchievementDescString();
		LoadPlayerTitleString();
		LoadPlayerTitleDescString();
		LoadTutorialStringInfoz();
		LoadFavGirlJobStringInfoz();
		LoadFavGirlCharacterStringInfoz();
		LoadFavGirlLocationStringInfoz();
		LoadGirlPresentStringInfoz();
		LoadPassiveSkillDescStringInfoz();
		LoadPassiveSkillNameStringInfoz();
		LoadActiveSkillDescStringInfoz();
		LoadActiveSkillNameStringInfoz();
		LoadWingmanDescStringInfoz();
		LoadWingmanNameStringInfoz();
		LoadGameTipStringInfoz();
		
		LoadServerMsgStringInfoz();
		LoadSetDeckNameStringInfoz();
		LoadSetDeckTypeStringInfoz();
	}

	#region Language
	private static void InitLanguage()
	{
		// Japanese is the only value this class ever assigns, so every table is built from the
		// Japanese column, with Korean fallback in dictionaries.
		language = global::Language.Japanese;

		IsInit = true;
	}

	public static Language Language
	{
		get
		{
			// Lazy initialisation: the first read of Language, from any caller or loader, sets the
			// field.
			if (!IsInit)
				InitLanguage();

			return language;
		}
	}

	/// <summary>
	/// Suffix for the current language; with the language set to Japanese this gives jp.
	/// </summary>
	public static string PostFix()
	{
		return PostFix(Language);
	}

	/// <summary>
	/// Maps each of the five known languages to a two-letter suffix, e.g. Russian gives ru; any
	/// other value logs an error and returns an empty string.
	/// </summary>
	public static string PostFix(Language language)
	{
		if (language == global::Language.Kor)
			return "kr";
		if (language == global::Language.Japanese)
			return "jp";
		if (language == global::Language.English)
			return "en";
		if (language == global::Language.Chinese)
			return "cn";
		if (language == global::Language.Russian)
			return "ru";

		DebugEx.LogError("unknown Language");

		return string.Empty;

	}
	#endregion

	#region UIString
	private static void PreLoadUIString()
	{
		// The only table read through LoadStringInfozFromResource; entries are added to whatever
		// uiStringDic already holds.
		StringInfoz infoz = GameData.LoadStringInfozFromResource(uiStringInfozPath);

		LoadDictionary(ref uiStringDic, infoz);
	}
	
	private static void LoadUIString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(uiStringInfozPath);

		// When the asset is missing, the preloaded UI strings are kept; otherwise they are cleared
		// first, because LoadDictionary uses Add and a key already present would throw.
		if (infoz != null)
		{
			uiStringDic.Clear();
			LoadDictionary(ref uiStringDic, infoz);
		}
	}
	
	public static string UIString(string key)
	{
		// Unknown keys log an error and yield string.Empty, so callers cannot tell a missing key
		// from an entry whose text is empty.
		if (uiStringDic.ContainsKey(key))
			return uiStringDic[key];
		
		DebugEx.LogError("[E] can't find string : " + key);
		
		return string.Empty;
	}

	public static bool CheckUIString()
	{
		bool returnValue = true;

		// Iterates the stored keys, so UIString always finds them; only entries whose value is
		// empty, including those LoadDictionary turned from "-" into empty, make the result false
		// while the scan still reports every such key.
		foreach(string key in uiStringDic.Keys)
		{
			string value = UIString(key);

			if (value == string.Empty)
			{
				DebugEx.LogError(string.Format("[{0}] is null string.", key));
				returnValue = false;
			}
		}

		return returnValue;
	}
	#endregion

	#region MissionNameString
	private static void LoadMissionNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(missionNameStringInfozPath);
		
		// Adds to the dictionary without clearing it, relying on Load's once-only guard to avoid
		// duplicate-key exceptions.
		LoadDictionary(ref missionNameStringDic, infoz);
	}

	public static string MissionNameString(string key)
	{
		// Lookup by szKey; a missing key logs and returns string.Empty.
		if (missionNameStringDic.ContainsKey(key))
			return missionNameStringDic[key];
		
		DebugEx.LogError("can't find string : " + key);
		
		return string.Empty;
	}
	#endregion

	#region CardName
	private static void LoadCardNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(cardNameStringInfozPath);
		
		LoadList(ref cardNameStringList, infoz);
	}
	
	/// <summary>
	/// The index is the row position in the card name asset; e.g. with 10 rows, 0 to 9 are valid
	/// and 10 or -1 log and return string.Empty.
	/// </summary>
	public static string CardName(int idx)
	{
		if (idx >= 0 && idx < cardNameStringList.Count)
		{
			return cardNameStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);
		
		return string.Empty;
	}
	#endregion
	
	#region CardDesc
	private static void LoadCardDescString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(cardDescStringInfozPath);
		
		LoadList(ref cardDescStringList, infoz);
	}
	
	/// <summary>
	/// Same bounds rule as CardName, against the card description list, which is filled separately
	/// and may differ in length.
	/// </summary>
	public static string CardDesc(int idx)
	{
		if (idx >= 0 && idx < cardDescStringList.Count)
		{
			return cardDescStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion
	
	#region GirlName
	private static void LoadGirlNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(girlNameStringInfozPath);
		
		LoadList(ref girlNameStringList, infoz);
	}
	
	/// <summary>
	/// Index is the row position in the girl name asset; out-of-range values log and return
	/// string.Empty.
	/// </summary>
	public static string GirlName(int idx)
	{
		if (idx >= 0 && idx < girlNameStringList.Count)
		{
			return girlNameStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion
	
	#region AchievementTitle
	private static void LoadAchievementTitleString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(AchievementTitleStringInfozPath);
		
		LoadList(ref achievementTitleStringList, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup; an index outside 0..Count-1 logs and returns string.Empty.
	/// </summary>
	public static string AchievementTitle(int idx)
	{
		if (idx >= 0 && idx < achievementTitleStringList.Count)
		{
			return achievementTitleStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);
		
		return string.Empty;
	}
	#endregion
	
	#region AchievementDesc
	private static void LoadAchievementDescString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(AchievementDescStringInfozPath);
		
		LoadList(ref achievementDescStringList, infoz);
	}
	
	public static string AchievementDesc(int idx)
	{
		if (idx >= 0 && idx < achievementDescStringList.Count)
		{
			return achievementDescStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);
		
		return string.Empty;;
	}
	#endregion
	
	#region PlayerTitle
	private static void LoadPlayerTitleString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PlayerTitleStringInfozPath);
		
		LoadList(ref playerTitleStringList, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup into the player title list, with the same bounds check and empty-string
	/// result.
	/// </summary>
	public static string PlayerTitle(int idx)
	{
		if (idx >= 0 && idx < playerTitleStringList.Count)
		{
			return playerTitleStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);
		
		return string.Empty;
	}
	#endregion

	#region PlayerTitleDesc
	private static void LoadPlayerTitleDescString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PlayerTitleDescStringInfozPath);
		
		LoadList(ref playerTitleDescStringList, infoz);
	}
	
	public static string PlayerTitleDesc(int idx)
	{
		if (idx >= 0 && idx < playerTitleDescStringList.Count)
		{
			return playerTitleDescStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);
		
		return string.Empty;
	}
	#endregion

	#region RaidName
	private static void LoadRaidNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(RaidNameStringInfozPath);

		LoadList(ref raidNameStringList, infoz);
	}

	/// <summary>
	/// Row-indexed lookup into the raid name list; out-of-range indexes log and return
	/// string.Empty.
	/// </summary>
	public static string raidName(int idx)
	{
		if (idx >= 0 && idx < raidNameStringList.Count)
		{
			return raidNameStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion

	#region Enemy Name
	private static void LoadEnemyNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(EnemyNameStringInfozPath);
		
		LoadDictionary(ref enemyNameStringDict, infoz);
	}
	
	/// <summary>
	/// Keyed lookup; the value may be Korean text when the current language's column was empty or
	/// "-".
	/// </summary>
	public static string EnemyName(string key)
	{
		if (enemyNameStringDict.ContainsKey(key))
			return enemyNameStringDict[key];

		DebugEx.LogError("can't find string : " + key);
		
		return string.Empty;
	}
	#endregion

	#region Tutorial
	private static void LoadTutorialStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(TutorialStringInfozPath);
		
		LoadDictionary(ref tutorialStringList, infoz);
	}
	
	public static	string TutorialString(string key)
	{
		if (tutorialStringList.ContainsKey(key))
			return tutorialStringList[key];

		DebugEx.LogError("can't find string : " + key);
		
		return string.Empty;
	}
	#endregion
	
	#region Fav Girl Job
	/// <summary>
	/// Public, unlike most loaders; calling it again after Load throws on the first repeated key,
	/// since nothing clears the dictionary.
	/// </summary>
	public static void LoadFavGirlJobStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(FavGirlJobStringInfozPath);
		
		LoadDictionary(ref favGirlJobStringList, infoz);
	}
	
	/// <summary>
	/// Keyed lookup into the job table; a missing key logs and returns string.Empty.
	/// </summary>
	public static	string FavGirlJobString(string key)
	{
		if (favGirlJobStringList.ContainsKey(key))
			return favGirlJobStringList[key];

		DebugEx.LogError("can't find string : " + key);
		
		return string.Empty;
	}
	#endregion
	
	#region Fav Girl Character
	public static void LoadFavGirlCharacterStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(FavGirlCharacterStringInfozPath);
		
		LoadDictionary(ref favGirlCharacterStringList, infoz);
	}
	
	public static	string FavGirlCharacterString(string key)
	{
		if (favGirlCharacterStringList.ContainsKey(key))
			return favGirlCharacterStringList[key];

		DebugEx.LogError("can't find string : " + key);

		return string.Empty;
	}
	#endregion
	
	#region Fav Girl Location
	public static void LoadFavGirlLocationStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(FavGirlLocationStringInfozPath);
		
		// The same asset feeds both tables, but only the dictionary falls back to Korean: for a
		// row whose Japanese text is "-", the dictionary holds the Korean text while the list
		// holds an empty string.
		LoadDictionary(ref favGirlLocationStringDict, infoz);
		LoadList(ref favGirlLocationStringList, infoz);
	}
	
	public static	string FavGirlLocationString(string key)
	{
		if (favGirlLocationStringDict.ContainsKey(key))
			return favGirlLocationStringDict[key];

		DebugEx.LogError("can't find string : " + key);

		return string.Empty;
	}

	/// <summary>
	/// Overload by row index into favGirlLocationStringList, which needs no key.
	/// </summary>
	public static string FavGirlLocationString(int idx)
	{
		if (idx >= 0 && idx < favGirlLocationStringList.Count)
		{
			return favGirlLocationStringList[idx];
		}

		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion
	
	#region Active Skill Name
	private static void LoadActiveSkillNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(ActiveSkillNameStringInfozPath);
		
		LoadList(ref activeSkillNameStringList, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup; the list holds the current language's column with no Korean fallback, so
	/// an index can be valid yet return an empty string.
	/// </summary>
	public static string ActiveSkillNameString(int idx)
	{
		if (idx >= 0 && idx < activeSkillNameStringList.Count)
		{
			return activeSkillNameStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion
	
	#region Skill Desc Name
	private static void LoadActiveSkillDescStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(ActiveSkillDescStringInfozPath);
		
		LoadList(ref activeSkillDescStringList, infoz);
	}
	
	public static string ActiveSkillDescString(int idx)
	{
		if (idx >= 0 && idx < activeSkillDescStringList.Count)
		{
			return activeSkillDescStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion
	
	#region Passive Skill Name
	private static void LoadPassiveSkillNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PassiveSkillNameStringInfozPath);
		
		LoadList(ref passiveSkillNameStringList, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup into the passive skill names; out-of-range indexes log and return
	/// string.Empty.
	/// </summary>
	public static string PassiveSkillNameString(int idx)
	{
		if (idx >= 0 && idx < passiveSkillNameStringList.Count)
		{
			return passiveSkillNameStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion
	
	#region Passive Skill Desc
	private static void LoadPassiveSkillDescStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PassiveSkillDescStringInfozPath);
		
		LoadList(ref passiveSkillDescStringList, infoz);
	}
	
	public static string PassiveSkillDescString(int idx)
	{
		if (idx >= 0 && idx < passiveSkillDescStringList.Count)
		{
			return passiveSkillDescStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion

	#region Wingman Name
	private static void LoadWingmanNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(WingmanNameStringInfozPath);
		
		LoadList(ref wingmanNameStringList, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup into the wingman names, with the same bounds check as the other list
	/// lookups.
	/// </summary>
	public static string WingmanNameString(int idx)
	{
		if (idx >= 0 && idx < wingmanNameStringList.Count)
		{
			return wingmanNameStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion
	
	#region Wingman Desc
	private static void LoadWingmanDescStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(WingmanDescStringInfozPath);
		
		LoadList(ref wingmanDescStringList, infoz);
	}
	
	public static string WingmanDescString(int idx)
	{
		if (idx >= 0 && idx < wingmanDescStringList.Count)
		{
			return wingmanDescStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion

	#region Girl Present
	private static void LoadGirlPresentStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(GirlPresentStringInfozPath);
		
		LoadList(ref girlPresentStringList, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup into the girl present list; out-of-range indexes log and return
	/// string.Empty.
	/// </summary>
	public static string GirlPresentString(int idx)
	{
		if (idx >= 0 && idx < girlPresentStringList.Count)
		{
			return girlPresentStringList[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion

	#region Script String
	private static void LoadScriptStringInfoz(int girlIdx)
	{
		// Each call builds a fresh list, so LoadList always starts from an empty list and its
		// indexes match the asset's rows.
		StringInfoz infoz = GameData.LoadStringInfoz(string.Format(GirlScriptStringInfozPathFormat, girlIdx));
		List<string> strings = new List<string>();

		// When the asset is missing, an empty list is still cached, so later requests for that
		// girl log an invalid index instead of retrying the load.
		if (infoz != null)
		{
			LoadList(ref strings, infoz);
		}

		// Add is safe only because GirlScriptString calls this method after confirming the key is
		// absent.
		girlScriptStrings.Add(girlIdx, strings);
	}

	public static	string GirlScriptString(int girlIdx, int idx)
	{
		// First request for a girl loads her asset; later requests reuse the cached list.
		if (!girlScriptStrings.ContainsKey(girlIdx))
		{
			LoadScriptStringInfoz(girlIdx);
		}

		List<string>	strings = girlScriptStrings[girlIdx];

		if (idx >= 0 && idx < strings.Count)
		{
			return strings[idx];
		}
		
		// Unlike the other lookups, this log omits the index and the girl index.
		DebugEx.LogError("invalid idx");

		return string.Empty;
	}
	#endregion
	
	#region GameTip String
	private static void LoadGameTipStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(GameTipStringInfozPath);

		LoadList(ref gameTipStrings, infoz);
	}

	public static string GetRandomGameTipstring()
	{
		// The int overload of Random.Range excludes its maximum, so with 5 tips the index is 1 to
		// 3, and rows 0 and Count-1 are never picked.
		int index = UnityEngine.Random.Range(1, gameTipStrings.Count - 1);
		// Returns string.Empty when the list is too short for that range to give an index inside
		// 1..Count-1, e.g. for an empty list.
		if(index <= 0 || index >= gameTipStrings.Count)
		{
			return string.Empty;
		}

		return gameTipStrings[index];
	}
	#endregion
	
	#region Server Msg
	private static void LoadServerMsgStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(ServerMsgStringInfozPath);
		
		LoadDictionary(ref serverMsgStrings, infoz);
	}
	
	public static	string GetServerMsgString(int idx)
	{
		// Keys follow a fixed pattern, e.g. idx 3 looks up ServerMsg_Network_Error_3 in the server
		// message table.
		string key = string.Format("ServerMsg_Network_Error_{0}", idx);
		
		if (serverMsgStrings.ContainsKey(key))
		{
			return serverMsgStrings[key];
		}
		
		DebugEx.LogError("can't find string : " + key);
		
		return string.Empty;
	}
	#endregion

	#region Set Deck Name
	private static void LoadSetDeckNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(SetDeckNameStringInfozPath);
		
		LoadList(ref setDeckNameStrings, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup into the deck set names; out-of-range indexes log and return
	/// string.Empty.
	/// </summary>
	public static string SetDeckNameString(int idx)
	{
		if (idx >= 0 && idx < setDeckNameStrings.Count)
		{
			return setDeckNameStrings[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion

	#region Set Deck Type
	private static void LoadSetDeckTypeStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(SetDeckTypeStringInfozPath);
		
		LoadList(ref setDeckTypeStrings, infoz);
	}
	
	/// <summary>
	/// Row-indexed lookup into the deck set types, with the same bounds check as SetDeckNameString.
	/// </summary>
	public static string SetDeckTypeString(int idx)
	{
		if (idx >= 0 && idx < setDeckTypeStrings.Count)
		{
			return setDeckTypeStrings[idx];
		}
		
		DebugEx.LogError("invalid idx : " + idx);

		return string.Empty;
	}
	#endregion

	#region Common
	/// <summary>
	/// Adds one entry per row, keyed by szKey. Korean takes szString_kr as is; each other language
	/// takes its own column unless it is empty or "-", in which case the Korean text is used.
	/// Dictionary.Add throws on a repeated szKey, whether within the asset or against entries
	/// already in dic.
	/// </summary>
	private static void LoadDictionary(ref Dictionary<string, string> dic, StringInfoz infoz)
	{
		foreach(StringInfozData data in infoz.dataArray)
		{
			if (Language == global::Language.Kor)
				dic.Add(data.szKey, data.szString_kr);
			else if (Language == global::Language.Japanese)
			{
				if(data.szString_jp != string.Empty && data.szString_jp != "-")
					dic.Add(data.szKey, data.szString_jp);
				else
					dic.Add(data.szKey, data.szString_kr);
			}
			else if (Language == global::Language.English)
			{
				if(data.szString_en != string.Empty && data.szString_en != "-")
					dic.Add(data.szKey, data.szString_en);
				else
					dic.Add(data.szKey, data.szString_kr);
			}
			else if (Language == global::Language.Chinese)
			{
				if(data.szString_cn != string.Empty && data.szString_cn != "-")
					dic.Add(data.szKey, data.szString_cn);
				else
					dic.Add(data.szKey, data.szString_kr);
			}
			else if (Language == global::Language.Russian)
			{
				if(data.szString_ru != string.Empty && data.szString_ru != "-")
					dic.Add(data.szKey, data.szString_ru);
				else
					dic.Add(data.szKey, data.szString_kr);
			}
			else
			{
				// continue skips the "-" check below, which would otherwise index a key that was
				// never added.
				DebugEx.LogError("unknown language");
				continue;
			}

			// A "-" that was stored, either Korean text or a fallback where both columns were "-",
			// is replaced by an empty string.
			if(dic[data.szKey] == "-") dic[data.szKey] = string.Empty;
		}
	}

	/// <summary>
	/// Appends one string per row in asset order, so the list index equals the row index only when
	/// the list starts empty. There is no Korean fallback here: the current language's column is
	/// used even when empty or "-".
	/// </summary>
	private static void LoadList(ref List<string> list, StringInfoz infoz)
	{
		foreach(StringInfozData data in infoz.dataArray)
		{
			if (Language == global::Language.Kor)
				list.Add(data.szString_kr);
			else if (Language == global::Language.Japanese)
				list.Add(data.szString_jp);
			else if (Language == global::Language.English)
				list.Add(data.szString_en);
			else if (Language == global::Language.Chinese)
				list.Add(data.szString_cn);
			else if (Language == global::Language.Russian)
				list.Add(data.szString_ru);
			else
			{
				DebugEx.LogError("unknown language");
				// For an unknown language no rows are appended, so every index lookup on this list
				// fails.
				continue;
			}

			// Only the entry just appended is checked, turning a "-" placeholder into an empty
			// string, e.g. a Japanese "-" is stored as empty.
			if(list[list.Count - 1] == "-") list[list.Count - 1] = string.Empty;
		}
	}
	#endregion

}
