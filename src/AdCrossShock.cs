using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Client of the cross-promotion ad service: fetches the promoted games, reports clicks, and tells
/// the game server how many promoted games were installed so it can reward them. One persistent
/// object, created on first use.
/// </summary>
public class AdCrossShock : MonoBehaviour
{
	private static readonly string serviceUrl = "http://ad.example/AdCrossShock/";

	private static AdCrossShock instance = null;
	public static AdCrossShock Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("AdCrossShock");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<AdCrossShock>();
			}
			return instance;
		}
	}

	public List<adItem> adList = new List<adItem>();

	/// <summary>
	/// True from a request until its answer (or its error) has been handled.
	/// </summary>
	public bool WaitResponse { get; private set; }

	public void Get_GetList()
	{
		WaitResponse = true;
		StartCoroutine(GetList());
	}

	public void Get_Click(string appKey)
	{
		WaitResponse = true;
		StartCoroutine(Click(appKey));
	}

	/// <summary>
	/// The service answers one game per line, its fields separated by '&amp;'. A line that does not
	/// parse is skipped. Games whose reward field is above zero are installed and due a reward;
	/// their number goes to the game server.
	/// </summary>
	IEnumerator GetList()
	{
		WWW www = new WWW(serviceUrl + "GetList?user=" + System.Uri.EscapeDataString(Protocol.GetLoginId()));
		yield return www;

		adList.Clear();
		if (string.IsNullOrEmpty(www.error))
		{
			foreach (string line in www.text.Split('\n'))
			{
				if (line.Trim().Length == 0)
					continue;
				try
				{
					adList.Add(new adItem(line.Trim()));
				}
				catch (System.Exception e)
				{
					DebugEx.LogWarning("AdCrossShock: bad line " + line + " : " + e.Message);
				}
			}
		}
		else
		{
			DebugEx.LogWarning("AdCrossShock GetList : " + www.error);
		}

		int installed = adList.FindAll(x => x.a_Reward > 0).Count;
		if (installed > 0)
		{
			bool end = false;
			NetworkManager.AdCrossShock(installed, delegate(Protocol p) { end = true; });
			// A failed reply never calls back, so the wait gives up after the request's own time.
			float wait = 0;
			while (end == false && wait < 15.0f)
			{
				wait += Time.deltaTime;
				yield return null;
			}
		}

		WaitResponse = false;
	}

	/// <summary>
	/// The service answers the store page of the clicked game, which is then opened.
	/// </summary>
	IEnumerator Click(string appKey)
	{
		WWW www = new WWW(serviceUrl + "Click?user=" + System.Uri.EscapeDataString(Protocol.GetLoginId()) + "&appKey=" + System.Uri.EscapeDataString(appKey));
		yield return www;

		if (string.IsNullOrEmpty(www.error) && www.text.Trim().Length > 0)
		{
			Application.OpenURL(www.text.Trim());
		}
		else
		{
			DebugEx.LogWarning("AdCrossShock Click : " + www.error);
		}

		WaitResponse = false;
	}
}
