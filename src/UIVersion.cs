/*
 * Writes the app version into the label once at start.
 */
using UnityEngine;

public class UIVersion : MonoBehaviour
{
   
    public UILabel label;
    
    // Use this for initialization
	void Start ()
    {
        label.text = "v " + VersionHelper.GetVersion().ToString();   
	}
}
