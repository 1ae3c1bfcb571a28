/*
 * Counts a label up to a target number over time. SetNumber sets the start and target values and
 * restarts the IncreaseNumAnim coroutine. After delay seconds, the coroutine raises currentValue
 * each fixed update, either spreading targetValue over duration or adding 25 per second when
 * duration is not positive. It ends by clamping to the target.
 */
using UnityEngine;
using System.Collections;

public class UIIncreaseNumAnim : MonoBehaviour
{
    public UILabel label;
    public float delay;
    public float duration;
    public bool isAccumalate;

    private string stringFormat = "{0}";
    private int targetValue;

    [HideInInspector]public float currentValue
    {
        get;
        private set;
    }
    void Start()
    {
        if (label == null)
            label = GetComponent<UILabel>();
    }

    public void SetStringFormat(string _stringformat)
    {
        stringFormat = _stringformat;
    }

    public void Reset()
    {
        targetValue = 0;
        currentValue = 0;
        label.text = string.Format(stringFormat, (int)currentValue);
    }

    public void SetNumber(int _targetNum)
    {
        // Without accumulation, every call counts up from 0 again. With it, the count continues
        // from the value already shown.
        if (!isAccumalate)
            currentValue = 0;

        targetValue = _targetNum;
        StartAnim();
    }

    public void SetNumber(int _initNum, int _targetNum)
    {
        currentValue = _initNum;
        targetValue = _targetNum;
        StartAnim();
    }

    void StartAnim()
    {
        // Stopping by name first keeps only one count running when SetNumber is called again
        // mid-animation.
        StopCoroutine("IncreaseNumAnim");
        StartCoroutine("IncreaseNumAnim");
    }

    IEnumerator IncreaseNumAnim()
    {
        bool isEnd = false;
        float elapsedTime = 0;
        int prevIncreaseAmount = 0;
        int increaseAmount = 0;

        bool isDuration = duration > 0 ? true : false;

        yield return new WaitForSeconds(delay);
        while (!isEnd)
        {
            if (isDuration)
            {
                // The step is proportional to targetValue, not to the remaining distance.
                // SetNumber(40, 100) with duration 2 adds 50 per second and reaches 100 after 1.2
                // s, and elapsedTime grows after use, so the first pass adds 0.
                increaseAmount = (int)((elapsedTime * targetValue) / duration);
                currentValue += increaseAmount - prevIncreaseAmount;
                prevIncreaseAmount = increaseAmount;
                elapsedTime += Time.deltaTime;
            }
            else
            {
                currentValue += Time.deltaTime * 25f;
            }
            
            // A target at or below the current value ends the loop on the first pass and sets the
            // value down to the target.
            if (currentValue >= targetValue)
            {
                isEnd = true;
                currentValue = targetValue;
            }
            label.text = string.Format(stringFormat, (int)currentValue);
            yield return new WaitForFixedUpdate();
        }
    }
}
