/*
 * Downloads asset bundles by name, keeps each one reference-counted, and loads assets from them
 * through coroutines that report results via callbacks. A bundle must be downloaded successfully
 * before Load can read from it. Both coroutines record in-flight work by key, so a second caller
 * for the same key waits for it rather than starting again. FreeAsset lowers a bundle's count and
 * unloads it at zero, loaded assets are cached under a bundle:asset key, and the progress getters
 * read the in-flight dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 에셋번들다운로드및|로딩하는싱글톤-클래스
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager>
{
    /// <summary>
    /// When false, bundles are fetched with a plain WWW request; when true, Download goes through
    /// Unity's cache with a fixed version and first registers a null placeholder so concurrent
    /// callers wait.
    /// </summary>
    public static bool UseCachedAssetBundle = true;

	// AssetBundle에대한|레퍼런스를추가하거나삭제합니다
	private class AssetBundleReference : IDisposable
	{
		/// <summary>
		/// Starts at zero, so a new reference must be increased once, as Download does right after
		/// adding it.
		/// </summary>
		private int count;
		
		public AssetBundle bundle;
		
		public AssetBundleReference(AssetBundle bundle)
		{
			this.bundle = bundle;
			count = 0;
		}
		
		public int Increase()
		{
			return ++count;
		}

		public int Decrease()
		{
			--count;
			// Example: two successful Downloads give a count of 2; the first FreeAsset leaves 1
			// and keeps the bundle, the second reaches 0 and unloads it.
			if (count <= 0)
			{
				Dispose();
			}
			return count;			
		}
		
		public void Dispose()
		{
			if (bundle != null)
			{
				// Unload(false) frees the bundle's data but leaves objects already loaded from it
				// alive, such as those cached in loadedAssetDic; nulling the field makes a
				// repeated Dispose do nothing.
				bundle.Unload(false);
				bundle = null;
			}
		}
	}

	/// <summary>
	/// 에셋번들을다운로드하는함수
	/// </summary>
	public IEnumerator Download(string bundleName, string url, OnFinishDownload onFinishDownload)
	{
		// 이미다운로드리스트로있는거네요
		if (assetReferenceDic.ContainsKey(bundleName))    
		{
			if (assetReferenceDic[bundleName].bundle != null)
			{
				assetReferenceDic[bundleName].Increase();
				if (onFinishDownload != null)
				{
					onFinishDownload();
				}
			}
			else
			{
				DebugEx.LogError("AssetBundleManager: Downloaded assetbundle but the actual asetbundle data is null.");
			}
		}

		// 다운로드가완료되는걸|기달려A번들|로딩다시-확인
		else if (loadingAssetBunldeDic.ContainsKey(bundleName))
		{
			// Another Download coroutine for this name is in flight; poll once per frame until it
			// removes its entry, then check whether it registered a bundle.
			while (true)
			{
				if (!loadingAssetBunldeDic.ContainsKey(bundleName))
				{
					break;
				}
				yield return 0;
			}

			// The in-flight coroutine removes its entry and adds the reference without yielding in
			// between, so its result is visible when this resumes; a failed download leaves no
			// entry and ends here.
			if (assetReferenceDic.ContainsKey(bundleName) && (assetReferenceDic[bundleName].bundle != null))
			{
				assetReferenceDic[bundleName].Increase();
				if (onFinishDownload != null)
				{
					onFinishDownload();
				}
			}
			else
			{
				DebugEx.LogError("AssetBundleManager: Downloaded assetbundle but the actual asetbundle data is null.");
			}

		}
		else
		{
			#region 실제다운로드
			string path = AssetBundleUtil.GetFullPath(bundleName, url);
			WWW downloadingWWW;
			if (UseCachedAssetBundle == false)
            {
                downloadingWWW = new WWW(path);
            }
            else
            {
                // The null placeholder marks the name as loading while waiting for the cache, so
                // parallel calls take the waiting branch instead of downloading twice.
                loadingAssetBunldeDic[bundleName] = null;
                while (!Caching.ready)	// 캐싱이Ready되기까지대기
                {
                    yield return 0;
                }
                int version = 1;
                // With the version fixed at 1, a copy already cached for this path is reused
                // rather than fetched again.
                downloadingWWW = WWW.LoadFromCacheOrDownload(path, version);
            }

			// 다운로드리스트에|추가
			loadingAssetBunldeDic[bundleName] = downloadingWWW;

			// 다운로드가완료될때까지기다림
			yield return downloadingWWW;

			// 다운로드가완료되었으므로|다운로드리스트에서|제거
			loadingAssetBunldeDic.Remove(bundleName);

			// On failure no reference is added and onFinishDownload is not called, so callers
			// learn of the error only through the log.
			if ( (!string.IsNullOrEmpty(downloadingWWW.error)) || (downloadingWWW.assetBundle == null) )
			{
				DebugEx.LogError("AssetBunldeManager: " + downloadingWWW.error);
			}
			else
			{
				AssetBundle assetBundle = downloadingWWW.assetBundle;
				if (assetBundle != null)
				{
					// 다운로드딕셔너리에어셋번들이이미추가되어있다면
					if (assetReferenceDic.ContainsKey(bundleName))
					{
						assetReferenceDic[bundleName].Increase();
					}
					else
					{
						assetReferenceDic.Add(bundleName, new AssetBundleReference(assetBundle));
						assetReferenceDic[bundleName].Increase();
					}

					if (onFinishDownload != null)
					{
						onFinishDownload();
					}
				}
				else
				{
					DebugEx.LogError("Downloaded assetbundle is null.");
				}
			}
			#endregion // #다운로드
		}
	}

	public delegate void OnFinishDownload();
    public delegate void OnFinshLoadDelegate(UnityEngine.Object asset);
	
	/// <summary>
	/// 에셋번들에서|이름에이어진|에셋을|비동기|방식으로|로딩하는함수입니다
	/// </summary>
	public IEnumerator Load<T>(string bundleName, string assetName, OnFinshLoadDelegate onFinishLoad)
	{
        // The cache key joins both names with a colon, e.g. bundle "ui" and asset "Button" give
        // "ui:Button"; T is not part of the key, so a cached asset is returned whatever type is
        // requested.
        string assetKey = bundleName + ":" + assetName;
        if (loadedAssetDic.ContainsKey(assetKey))    // 이미로딩된번들
        {
            if (loadedAssetDic[assetKey] == null)
            {
                DebugEx.LogError("Bundle already loaded but actual data is null.");
            }
            else
            {
                if (onFinishLoad != null)
                {
                    onFinishLoad(loadedAssetDic[assetKey]);
                }
            }
        }
        else if (loadingRequestDic.ContainsKey(assetKey))   // 현재로딩중인|번들
        {
            // Poll each frame until the coroutine doing the load removes its request; it caches
            // the asset in the same step, so a missing entry afterwards means that load failed.
            while (true)
            {
                if (!loadingRequestDic.ContainsKey(assetKey))
                {
                    break;
                }
                yield return 0;
            }

            // 로딩이완료되면
            if (loadedAssetDic.ContainsKey(assetKey) && loadedAssetDic[assetKey] != null)
            {
                if (onFinishLoad != null)
                {
                    onFinishLoad(loadedAssetDic[assetKey]);
                }
            }
            else
            {
                DebugEx.LogError("Bundle already loaded but actual data is null.");
            }
        }
        else if (!assetReferenceDic.ContainsKey(bundleName)) 
        {
            // Load needs the bundle from an earlier successful Download; otherwise it only logs
            // and calls nothing back.
            DebugEx.LogError("Bundle does not contain the given " + bundleName);
        }
        else
        {
            AssetBundle bundle = assetReferenceDic[bundleName].bundle;

            // 번들에서해당|에셋을비동기방식으로|로딩하는|레퍼런스를얻는다
            AssetBundleRequest assetRequest = bundle.LoadAsync(assetName, typeof(T));

            // 지금로딩하려고하는에셋을리스트에|추가
            loadingRequestDic.Add(assetKey, assetRequest);

            while (!assetRequest.isDone)
            {
                yield return 0;
            }

            loadingRequestDic.Remove(assetKey);     // 로딩되서리스트에서|삭제

            if (assetRequest.asset != null)
            {
                if (!loadedAssetDic.ContainsKey(assetKey))
                {
                    loadedAssetDic.Add(assetKey, assetRequest.asset);
                }

                if (onFinishLoad != null)
                {
                    onFinishLoad(loadedAssetDic[assetKey]);
                }
            }
            else
            {
                DebugEx.LogError("Asynchronously loaded asset is null. [BunldeName] " + bundleName + " [AssetName] " + assetName);
            }
        }        
	}

    public IEnumerator Load<T>(string bundleName, string[] assetNames, OnFinshLoadDelegate onFinishLoad)
    {
        // Yields the single-asset Load for each name in order, sharing one callback that receives
        // each asset as it is reported.
        foreach(var v in assetNames)
        {
            yield return Load<T>(bundleName, v, onFinishLoad);
        }
    }

    public IEnumerator Load<T>(string bundleName, List<string> assetNames, OnFinshLoadDelegate onFinishLoad)
    {
        foreach (var v in assetNames)
        {
            yield return Load<T>(bundleName, v, onFinishLoad);
        }
    }

    /// <summary>
    /// 에셋번들에서 이름에 이어진 에셋을 동기 방식으로 로딩하는 함수입니다
    /// </summary>
    public UnityEngine.Object Load(string bundleName, string assetName)
    {
        // Synchronous and uncached: the dictionary indexer throws KeyNotFoundException if the
        // bundle was never downloaded or has been freed.
        AssetBundle bundle = assetReferenceDic[bundleName].bundle;
        return bundle.Load(assetName);
    }

    /// <summary>
    /// 현재 필요한 에셋번들이 어느정도 다운로드 받았는지 확인할수 있습니다
    /// </summary>
    public string GetDownloadProgress(string bundleName)
    {
        if (loadingAssetBunldeDic.ContainsKey(bundleName))
        {
            WWW progress = loadingAssetBunldeDic[bundleName];
            if (object.ReferenceEquals(progress, null) == false)
            {
                float v = progress.progress;
                // Below 1 the value uses percent format, e.g. 0.25 gives "25.00 %" in the
                // invariant culture; the exact text depends on the current culture, and a null
                // placeholder entry falls through to "0%".
                return v >= 1 ? "100%" : v.ToString("P");
            }
        }

        return "0%";
    }

    /// <summary>
    /// 현재 필요한 에셋번들이 어느정도 Load 받았는지 확인할수 있습니다
    /// </summary>
    public string GetLoadProgress(string bundleName, string assetName)
    {
        string assetKey = bundleName + ":" + assetName;
        if (loadingRequestDic.ContainsKey(assetKey))
        {
            AssetBundleRequest progress = loadingRequestDic[assetKey];
            if (object.ReferenceEquals(progress, null) == false)
            {
                float v = progress.progress;
                return v >= 1 ? "100%" : v.ToString("P");
            }
        }

        return "0%";
    }

    public AssetBundle GetAssetBundle(string bundleName)
    {
        AssetBundleReference bundleRef;
        if (assetReferenceDic.TryGetValue(bundleName, out bundleRef))
        {
            return bundleRef.bundle;
        }
        else
        {
            return null;
        }
    }

	/// <summary>
	/// 모든에셋|제거
	/// </summary>
	public void FreeAllAssets()
	{
		// Keys are copied first because FreeAsset can remove entries, and changing a Dictionary
		// while enumerating it throws.
		List<string> freeBundles = new List<string>();

		foreach (var v in assetReferenceDic)
		{
			freeBundles.Add(v.Key);
		}

		foreach (var b in freeBundles)
		{
			this.FreeAsset(b);
		}
	}

	public void FreeAsset(string item)
	{
		if (assetReferenceDic.ContainsKey(item))
		{
			int count = assetReferenceDic[item].Decrease();

			if (count <= 0)
			{
				assetReferenceDic.Remove(item);
			}
		}
	}

	private void OnDestroy()
	{
		FreeAllAssets();
	}

	// 키-value형식으로|레퍼런스전달|AssetBundle에서|로딩된에셋
	private Dictionary<string, AssetBundleReference> assetReferenceDic
		= new Dictionary<string, AssetBundleReference>();

	// 재|다운로딩|방지하기위한변수
	private Dictionary<string, WWW> loadingAssetBunldeDic = new Dictionary<string, WWW>();
	// 재|로딩|방지
	private Dictionary<string, UnityEngine.Object> loadedAssetDic = new Dictionary<string, UnityEngine.Object>();
	// 현재|로딩중인에셋리스트
	private Dictionary<string, AssetBundleRequest> loadingRequestDic = new Dictionary<string, AssetBundleRequest>();
}
