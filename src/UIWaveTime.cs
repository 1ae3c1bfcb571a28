using UnityEngine;

public class UIWaveTime : MonoBehaviour
{
    public UILabel label;
    
    // Use this for initialization
    void Start()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PatternManager.Instance != null)
        {
            // Shows wave time with two decimals.
            label.text = string.Format("{0:0.00}", PatternManager.Instance.WaveTime);
        }
        else
        {
            // Once hidden, the label stays hidden even if a PatternManager appears later, because
            // Update no longer runs for an inactive object's own label.
            label.gameObject.SetActive(false);
        }
    }
}
