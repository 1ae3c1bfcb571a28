/*
 * Busy indicator used around network requests; Show disables the global UI event receiver and Hide
 * re-enables it, so the two calls must come in pairs.
 */
using UnityEngine;

public class LoadingSpinner : MonoBehaviour {
	#region singleton
	public static LoadingSpinner Instance { get { return CommonUI.Instance.LoadingSpinner; } }
	#endregion

	public GameObject obj;
    
	public void Show()
	{
		obj.SetActive(true);
		GlobalVariables.Instance.SetUIEventReceiver(false);
	}

    public void Hide()
    {
        obj.SetActive(false);
        GlobalVariables.Instance.SetUIEventReceiver(true);
    }
}
