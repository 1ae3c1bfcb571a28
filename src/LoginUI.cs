using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Soomla.Profile;

public class LoginUI : MonoBehaviour
{
	
	// Status
	public GameObject LogoAnim;
	public UILabel statusLabel;
	public UIProgressBar progressBar;
	public UILabel progressLabel;
	public UILabel connectLabel;
	public UILabel labelTestLabel;
	private string state;
	public UILabel labelVersion;
	
	public LoadingBackground loadingBackground;

	public UITexture textureBG;
	public UISprite spriteWhiteBG;
	public UISprite spriteGRAC;
	private float timeDisplayGRAC;
	public UISprite spriteGRACInUI;

	public GameObject googleLoginBtn;
	public GameObject naverLoginBtn;
	public GameObject Eula;
	
	public LoadingSpinner loadingSpinner;
	private bool __logining;
	private bool __initGoogle;
	
	private string loginId;
	private string channelName;
	private bool beforeLogin;
	private int infozVersion;
	private bool gameDataLoaded;

	private bool versionCheck;

	private void Awake()
	{
		GlobalVariables.CheckExist();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		LAUtils.ClearRefreshedAchievement();
	}

	void CheckEula()
	{
		int doAgreeEula = PlayerPrefs.GetInt( "doAgreeEula", 0 );
		if (doAgreeEula > 0)
		{
			StartCoroutine(BeforeLoginSequence());
		}
		else
		{
			Eula.SetActive(true);
			WebView.Instance.Show( WebView.EulaUrl );
		}
	}
	
	public void OnClickAgree()
	{
		PlayerPrefs.SetInt("doAgreeEula", 1);
		Eula.SetActive(false);
		
		WebView.Instance.Hide();
		
		StartCoroutine( BeforeLoginSequence() );
	}
	
	public void OnClickDisagree()
	{
		Application.Quit();
	}

	private IEnumerator Start()
	{
		state = string.Empty;
		channelName = Protocol.GetChannelName();

		NetworkManager dummyNetworkManager = NetworkManager.Instance;
		
		//開始時ログインボタンを表示しない
		__DisableAllLoginButton();

		yield return new WaitForEndOfFrame();

		loginId = PlayerPrefs.GetString("login_id", string.Empty);	// 마지막 로그인한 계정만 처리하므로..
		
		beforeLogin = true;
		
		textureBG.gameObject.SetActive( true );
		yield return new WaitForEndOfFrame();
		spriteGRACInUI.gameObject.SetActive(false);
		spriteWhiteBG.gameObject.SetActive( false );
		spriteGRAC.gameObject.SetActive( false );
		
		
		//Eula
		CheckEula();

		LanguageData.PreLoad();
		
		yield return new WaitForEndOfFrame();
		
		
		if(!__initGoogle)
		{
			state = "SoomlaProfile.Initialize()";
			ProfileEvents.OnSoomlaProfileInitialized += () => {
				__initGoogle = true;
				if(versionCheck)
				{
					__EnableAllLoginButton();
				}
			};

			SoomlaProfile.Initialize();

			ProfileEvents.OnLoginStarted += (provider, payload) => {
				DebugEx.Log("On Login Started. Provider : " + provider.ToString() + " | payload : " + payload);
			};
			ProfileEvents.OnLoginFailed += (provider, message, payload) => {
				DebugEx.Log("On Login Failed. Provider : " + provider.ToString() + " | error : " + message + " | payload : " + payload);
				__logining = false;
				__EnableAllLoginButton();
			};
			ProfileEvents.OnLoginCancelled += (provider, payload) => {
				DebugEx.Log("On Login Cancelled. Provider : " + provider.ToString() + " | payload : " + payload);
				__logining = false;
				
				//取り消したらボタンを戻す
				__EnableAllLoginButton();
			};
			ProfileEvents.OnLoginFinished += (profile, payload) => {
				DebugEx.Log("On Login Finished. Profile : " + profile.ProfileId + " | payload : " + payload);

				Protocol.SetChannelName( "GL_" );
				beforeLogin = false;
							
				__DisableAllLoginButton();
				
				//Google Silent 로그인으로 처리하므로, SpinningLoading image를 보이지 않게 한다.
				spriteGRACInUI.gameObject.SetActive(false);
				
				StartCoroutine(LoadingSequence(profile.ProfileId));
			};
		}

		IAPManager initCheck = IAPManager.Instance;
		
		yield return new WaitForEndOfFrame();
	}	
	
	void Update()
	{
		labelTestLabel.gameObject.SetActive(false);
		labelTestLabel.text = "IDC_GMonGoogle_00 - " + state;
	}
	
	
	void __EnableAllLoginButton()
	{
#if UNITY_ANDROID
		googleLoginBtn.SetActive(true);
		naverLoginBtn.SetActive(false);  //협의해서 비활성화
#elif UNITY_IOS
		googleLoginBtn.SetActive(true);
		naverLoginBtn.SetActive(false);  //협의해서 비활성화
#endif
	}
	
	void __DisableAllLoginButton()
	{
#if UNITY_ANDROID
		googleLoginBtn.SetActive(false);
		naverLoginBtn.SetActive(false);
#elif UNITY_IOS
		googleLoginBtn.SetActive(false);
		naverLoginBtn.SetActive(false);
#endif
	}


	void LoginGooglePlus()
	{
		if (__logining)
		{
			return;
		}
		__logining = true;
		
		DebugEx.Log("---------- Tap Google Login ----------");

		SoomlaProfile.Login( Provider.GOOGLE );
		
		DebugEx.Log("---------- Google Login ----------");
	}
	
	void LoginNaver()
	{
		DebugEx.Log("Login Naver");
	
		NIAPNativeExtension.Instance.login(delegate( string hashXml ) {
			string hashId;
			string resultCodeXPath = "data/result/resultcode";	
			string encIdXPath = "data/response/enc_id";
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml( hashXml );
			XmlNode resultCodeNode = xmlDoc.SelectSingleNode( resultCodeXPath );
			XmlNode encIdNode = xmlDoc.SelectSingleNode( encIdXPath );
			
			if ( resultCodeNode.InnerText != string.Empty && int.Parse(resultCodeNode.InnerText) == 0 ) {
				hashId = encIdNode.InnerText;
				if ( hashId != null && hashId != string.Empty ) {
					Protocol.SetChannelName( "NV_" );
					beforeLogin = false;
					__DisableAllLoginButton();
					
					spriteGRACInUI.gameObject.SetActive(false);
					
					StartCoroutine( LoadingSequence( hashId ) );
				} else {
					__logining = false;
					__EnableAllLoginButton();
					DebugEx.Log("Naver Login: null hash Id. pass 1");
				}
			} else {
				__logining = false;
				__EnableAllLoginButton();
				DebugEx.Log("Naver Login: null hash Id. pass 2");
			}
		}, delegate( string errorDesc ) {
			__logining = false;
			__EnableAllLoginButton();
			
			DebugEx.Log("Naver Login error: " + errorDesc);
		});
	}
	
	private IEnumerator DisplayGRAC()
	{
		yield return new WaitForSeconds( 1.0f );

		// fade in
		timeDisplayGRAC = Time.time;
		while ( Time.time - timeDisplayGRAC < 0.5f )
		{
			float alpha = 2.0f * ( Time.time - timeDisplayGRAC );
			spriteGRAC.alpha = alpha < 1.0f ? alpha : 0.0f;
			yield return null;
		}
		spriteGRAC.alpha = 1.0f;

		// stay
		timeDisplayGRAC = Time.time;
		while ( Time.time - timeDisplayGRAC < 2.0f )
		{
			yield return null;
		}

		// fade out
		timeDisplayGRAC = Time.time;
		while ( Time.time - timeDisplayGRAC < 0.5f )
		{
			float alpha = 1.0f - 2.0f * ( Time.time - timeDisplayGRAC );
			spriteGRAC.alpha = alpha > 0.0f ? alpha : 0.0f;
			yield return null;
		}

		spriteWhiteBG.gameObject.SetActive( false );
		spriteGRAC.gameObject.SetActive( false );
		
		state = "StartCoroutine(BeforeLoginSequence())";
		StartCoroutine( BeforeLoginSequence() );
		yield return null;
	}

	public void Login( int id )
	{
		beforeLogin = false;
		
		//Google Silent 로그인으로 처리하므로, SpinningLoading image를 보이지 않게 한다.
		spriteGRACInUI.gameObject.SetActive(false);
		
		StartCoroutine(LoadingSequence(id.ToString()));
	}
	
	private void OnGUI()
	{
	}
	
	private void SetProgress( float progress )
	{
		progress = Mathf.Clamp01( progress );
        int percentage = (int)(progress * 100);
        progressBar.value = progress;
        progressLabel.text = string.Format( "{0} %", percentage );
	}

	IEnumerator BeforeLoginSequence()
	{
		bool success = false;
		int majorVersion = 0;

		while( success == false )
		{
			bool end = false;
			
			state = "Load infozVersion";
			
			gameDataLoaded = true;
			
			// widget prefab만 가져와서 커먼 팝업 보이는것 체크
			CommonUI.CheckExist();

			yield return new WaitForEndOfFrame();

			state = "Send CheckVersion";
			NetworkManager.Version( delegate(Protocol p) {
				MSGSM_Version ret = p as MSGSM_Version;

				if ( ret == null ) 
				{
					DebugEx.LogError( "Fail Version : null" );
					end = true;
					state = "Recv CheckVersion Error 1";
				}
				else if ( ret.MSGHeader.bResult == false )
				{
					DebugEx.LogError( "Fail Version : " + ret.ToString() );
					end = true;
					state = "Recv CheckVersion Error 2";
				}
				else 
				{

					// AssetBundle의 ver 정보를 받아옴.
					infozVersion = ret.m_Data.GlobalData.nInfozVersion;
					majorVersion = ret.m_Data.GlobalData.nMajorVersion;

					AssetBundleVersions.Clear();
					foreach (MSGSM_Version._AssetBundleData info in ret.m_Data.AssetBundleData.Values)
					{
						AssetBundleVersions.Add(info);
					}

					success = true;
					end = true;
					
					state = "Recv CheckVersion Error 3";
				}
			});

			while( !end )
			{
				
				state = "Waiting connect server";
				yield return new WaitForEndOfFrame();
			}
			
			DebugEx.Log( "End Wait!!!" );
		}

		state = "Start check version";
		// majorVersion check
		if( VersionHelper.ClientMajorVersion < majorVersion ||
		    VersionHelper.ClientMajorVersion > majorVersion + 1)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString( LanguageKey.Error_Title ),
				                              LanguageData.UIString( LanguageKey.Error_Version_Desc ),
				                              null,
				delegate() {
				
				Application.OpenURL("market://details?id=com.example.lastattack.playjp.jp");
				
				StartCoroutine( GlobalVariables.Instance.WaitForOneSecond());
				Application.Quit();
				}, false );
			versionCheck = false;
			state = "Fail to check version";
		}
		else		// 둘다 같으면..
		{
			versionCheck = true;
			if(__initGoogle)
			{
				__EnableAllLoginButton();
			}
			state = "Success check version";
		}
	}
	
	IEnumerator LoadingSequence( string loginKey )
	{
		state = "Try to get AssetBundleLoadHelper";
		WWW www = new WWW( AssetBundleLoadHelper.GetVersionFilePath() );
		yield return www;
		state = "Get AssetBundleLoadHelper";
		while (!www.isDone)
		{
			yield return null;
		}
		
		if(!string.IsNullOrEmpty(www.error))
		{
			DebugEx.LogError("failed to download assetbundle versions : \n" + www.error);
			Application.Quit();
			yield break;
		}

		state = "Initialize AssetBundleVersions";
		state = "Initialized AssetBundleVersions";
		
		
		// 정상적인 버전 체크가 되었을 경우 로딩 진행
		if( versionCheck == false )
		{
			yield break;
		}

		// 게임 데이터 관련 로딩이 끝나지 않았으면 기다림 ( 거의 없음 )
		while( gameDataLoaded == false )
		{
			yield return null;
		}
		
		// 로딩 시작
		loadingBackground.Show();
		progressBar.gameObject.SetActive( true );
		SetProgress( 0.0f );

		// 선처리가 필요한 경우 프로그레스바 처리하기 위해 넣음
		if( LogoAnim != null )
		{
			yield return new WaitForSeconds(0.5f);
			LogoAnim.animation.Play();
			while(LogoAnim.animation.isPlaying)
			{
				yield return null;
			}
			LogoAnim.SetActive(false);
		}
		yield return null;


		List<IEnumerator> downloadBundleList = new List<IEnumerator>();
		downloadBundleList.Add( ResourceManager.Instance.DownloadInfozBundle() );

		downloadBundleList.Add( ResourceManager.Instance.DownloadAtlas() );

		downloadBundleList.Add( ResourceManager.Instance.DownloadSoundBundle() );

		downloadBundleList.Add(ResourceManager.Instance.DownloadBGMBundle());

		downloadBundleList.Add( ResourceManager.Instance.DownloadPlaneIconBundle() );
		downloadBundleList.Add( ResourceManager.Instance.DownloadGirlEventBGBundle() );
		downloadBundleList.Add( ResourceManager.Instance.DownloadBossCutSceneBundle() );
		downloadBundleList.Add( ResourceManager.Instance.DownloadEnemyModelBundle() );
		downloadBundleList.Add( ResourceManager.Instance.DownloadMidBossModelBundle() );
		downloadBundleList.Add( ResourceManager.Instance.DownloadPackagePopupImage() );	
				
		for ( int i = 0; i < ResourceManager.BossModelBundleNum; ++i )
		{
			downloadBundleList.Add( ResourceManager.Instance.DownloadBossModelBundle( i ) );
		}
		
		for ( int i = 1; i <= ResourceManager.BGTextureBundleNum; ++i )
		{
			downloadBundleList.Add( ResourceManager.Instance.DownloadBGTextureBundle( i ) );
		}

		for ( int i = 0; i < ResourceManager.GirlTextureBundleNum; ++i )
		{
			downloadBundleList.Add( ResourceManager.Instance.DownloadGirlTextureBundle( i ) );
		}

		for ( int i = 0; i < ResourceManager.PlayerModelBundleNum; ++i )
		{
			downloadBundleList.Add(ResourceManager.Instance.DownloadPlayerModelBundle(i));
		}

		
		int downloadBundleMax = downloadBundleList.Count;
		for ( int i = 0; i < downloadBundleMax; ++i )
		{
			IEnumerator downloadBundle = downloadBundleList[i];
			int downloadBundleNow = i + 1;
			
			statusLabel.text = string.Format( LanguageData.UIString(LanguageKey.Login_CheckResource_Desc), downloadBundleNow, downloadBundleMax );
			while( downloadBundle.MoveNext() )
			{
				float progress = (float)downloadBundle.Current;
				
				SetProgress( progress );
				
				yield return null;
				
				if ( progress > 0.0f && progress < 1.0f )
				{
					statusLabel.text = string.Format( LanguageData.UIString(LanguageKey.Login_DownloadResource_Desc), downloadBundleNow, downloadBundleMax );
				}
			}
		}
		
		SetProgress( 0.1f);

		statusLabel.text = LanguageData.UIString(LanguageKey.Login_LoadResource_Desc);
		yield return null;
		bool success = false;
		while( GlobalVariables.Instance.IsLoaded == false )//bm폴더에 있는것들 불러옴
		{
			yield return null;
		}
		
		SetProgress( 0.15f);
		statusLabel.text = LanguageData.UIString(LanguageKey.Login_VersionCheck_Desc);
		yield return null;
		
		SetProgress( 0.4f );
		statusLabel.text = LanguageData.UIString(LanguageKey.Login_Login_Desc);
		yield return null;

		// Load at preloading
		LanguageData.Load();

		GameData.LoadFromBundle(infozVersion);

		success = false;
		while( success == false )
		{
			bool end = false;

			NetworkManager.ServerInfo( delegate(Protocol p) {
				MSGSM_ServerInfo ret = p as MSGSM_ServerInfo;
				
				if ( ret == null || ret.MSGHeader.bResult == false )
				{
					CommonPopup.Instance.SetPopup( LanguageData.UIString(LanguageKey.Error_Title),
					                              LanguageData.UIString(LanguageKey.Error_Network),
					           delegate() {end = true;}, 
					           delegate() {
						Application.Quit();
					},false );
				}
				else 
				{
					success = true;
					end = true;
				}
			});	
			while( end == false )
			{
				yield return null;
			}
		}

		success = false;
		while( success == false )
		{
			bool end = false;
			
			// Login 
			NetworkManager.Login( loginKey, delegate(Protocol p) {
				MSGSM_Login ret = p as MSGSM_Login;
				
				if ( ret == null )
				{
					DebugEx.LogError( "Fail Login : null" );
					CommonPopup.Instance.SetPopup( LanguageData.UIString(LanguageKey.Error_Title),
					                              LanguageData.UIString(LanguageKey.Error_Network),
					           delegate() {end = true;}, 
					           delegate() {
						Application.Quit();
					},false );
				}
				else if ( ret.MSGHeader.bResult == false )
				{
					DebugEx.LogError( "Fail Login : " + ret.ToString() );
					CommonPopup.Instance.SetPopup( LanguageData.UIString(LanguageKey.Error_Title),
					                              LanguageData.UIString( LanguageKey.Login_LoginError_Desc ),
					           delegate() {end = true;}, 
					           delegate() {
						Application.Quit();
					},false );
				}
				else 
				{
					if( ret.m_Data.Giftz.Count > 0 )
					{
						GlobalVariables.Instance.NowLoginGift = true;
					}
					
					success = true;
					end = true;
				}
			}
			);
			while( end == false )
			{
				yield return null;
			}
		}
		
		
		SetProgress( 0.5f);
		yield return null;

		yield return StartCoroutine( ResourceManager.Instance.LoadAllBGMs() );

		SetProgress( 0.6f);
		yield return null;

		AsyncOperation async = Application.LoadLevelAsync ("MainMenu");
		while( async.isDone == false )
		{
			SetProgress( 0.6f + 0.4f * async.progress );
			yield return null;
		}

		if ( async.isDone == true )
		{
			loadingBackground.Hide();
		}
	}
}
