/*
 * Badge that shows a number when Show is called and hides on Hide.
 */
using UnityEngine;

public class NoticeNumUI : MonoBehaviour {

    public UILabel numLabel;
    public void Show(int num)
    {
        numLabel.text = num.ToString();
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
