using UnityEngine;

/// <summary>
/// Fills a popup list with the known languages and switches the language on selection.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake()
	{
		mList = GetComponent<UIPopupList>();
		// Filled in Awake so the list already has items before other Start methods read it.
		Refresh();
	}

	void Start()
	{
		EventDelegate.Add(mList.onChange, delegate ()
		{
			// Reads the static current list, which is set only while the change callback runs.
			Localization.language = UIPopupList.current.value;
		});
	}

	/// <summary>
	/// Refresh the list items and select the current language.
	/// </summary>

	public void Refresh()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// The current language must be one of the items, otherwise the popup shows a value not
			// in its list.
			mList.value = Localization.language;
		}
	}
}
