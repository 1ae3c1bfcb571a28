/*
 * Reads an integer build version from the "version" text asset in Resources once and caches it in
 * static fields. GetVersion runs Init on first use.
 */
using UnityEngine;

public class VersionHelper {

	// 앱 빌드 버전
	public static readonly int ClientMajorVersion = 18;

	public static readonly int ClientMinorVersion;
	
	private static bool loaded = false;
	private static readonly string versionPath = "version";
	private static int version;

	public static void Init()
	{
		if (loaded) {
			return;
		}
		loaded = true;
		
		TextAsset asset = (TextAsset)Resources.Load(versionPath);

		version = int.Parse(asset.text);
	}

	public static int GetVersion()
	{		
		if(!loaded){
			Init();
		}

		return version;
	}
	
}
