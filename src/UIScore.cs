/*
 * Shows an integer as a row of digit sprites, with numbers[0] holding the ones digit, and can
 * count up to it. SetScore and SetNumber set the target, then ShowScore either draws it directly
 * with SetImageScore or runs the IncreaseAnim coroutine, which calls SetImageScore each fixed
 * update. Start caches the transform, its starting position and every child widget. SetImageScore
 * uses the transform and SetAlpha uses the widgets, so both depend on Start having run.
 */
using UnityEngine;
using System.Collections;

public class UIScore : MonoBehaviour 
{
    private Transform tm;
    public UISprite[] numbers;
    public string prefix;
    public UISprite imgPrefix;
	public float[] prefixPosition;
	protected int score = 0;
	public bool hideFront = false;
	public UIWidget[] widgets;
    public float offsetX;
    private Vector3 position;

    public bool isIncreaseAnim;
    public bool isAccumalate;
    private int targetValue;

    public float duration = 1;

    [HideInInspector] public float currentValue
    {
        get;
        private set;
    }

    void Start()
    {
        tm = transform;
        position = tm.localPosition;
        widgets = GetComponentsInChildren<UIWidget>();
    }

    public void SetScore(int score)
    {
        // Without accumulation, each new score counts up from 0 rather than from the value already
        // shown.
        if (!isAccumalate)
            currentValue = 0;

        targetValue = score;
        ShowScore();
    }

    public void SetNumber(int _initNum, int _targetNum)
    {
        currentValue = _initNum;
        targetValue = _targetNum;
        ShowScore();
    }

    void ShowScore()
    {
        if (!isIncreaseAnim)
        {
            SetImageScore(targetValue);
        }
        else
        {
            // Coroutines cannot start on an inactive object, so an inactive score with
            // isIncreaseAnim set is not drawn by this call.
            if (gameObject.activeInHierarchy)
            {
                StopCoroutine("IncreaseAnim");
                StartCoroutine("IncreaseAnim", targetValue);
            }
        }
    }

    public void SetImageScore(int score)
    {
        // score starts at 0, so calling this with 0 before any other value returns at once and
        // leaves the sprites as they are.
        if (this.score == score)
            return;
	
		this.score = score;

        int len = numbers.Length;

        int setScore = score;
        // The number is consumed one digit at a time from the ones place. For 305 with four slots,
        // the slots show 5, 0 and 3, and slot 3 is hidden if hideFront is set. Digits beyond
        // numbers.Length are dropped.
        for (int i = 0; i < len; i++)
        {
            if (setScore > 0)
            {
                if (hideFront)
                {
                    numbers[i].gameObject.SetActive(true);
                }
                numbers[i].spriteName = string.Format("{0}{1}", prefix, (setScore % 10).ToString()); ;
                numbers[i].MakePixelPerfect();
                setScore = setScore / 10;

                if (offsetX != 0)
                {
                    // The last slot that receives a digit sets the final shift, so the whole row
                    // moves by offsetX times that slot's index.
                    Vector3 offset = new Vector3(offsetX * i, 0, 0);
                    tm.localPosition = position + offset;
                }
            }
            else if (hideFront)
            {
                numbers[i].gameObject.SetActive(false);

                if (imgPrefix != null)
                {
                    Vector3 pos = imgPrefix.cachedTransform.localPosition;
                    pos.x = prefixPosition[i];
                    imgPrefix.cachedTransform.localPosition = pos;
                }
            }
        }
    }

    IEnumerator IncreaseAnim(int targetValue)
    {
        bool isEnd = false;
        float elapsedTime = 0;
        int prevIncreaseAmount = 0;
        int increaseAmount = 0;

        bool isDuration = duration > 0 ? true : false;

        while (!isEnd)
        {
            if (isDuration)
            {
                increaseAmount = (int)((elapsedTime * targetValue) / duration);
                currentValue += increaseAmount - prevIncreaseAmount;
                prevIncreaseAmount = increaseAmount;
                elapsedTime += Time.deltaTime;
            }
            else
            { 
                // The parameter shadows the field. Without a duration, adding targetValue per
                // second makes the count take about one second.
                currentValue += Time.deltaTime * targetValue;
            }

            if (currentValue >= targetValue)
            {
                isEnd = true;
                currentValue = targetValue;
            }
            SetImageScore((int)currentValue);
            yield return new WaitForFixedUpdate();
        }
    }

    public void Reset()
    {
        targetValue = 0;
        currentValue = 0;
    }
	
	public void SetAlpha(float alpha)
	{
		foreach (UIWidget widget in widgets)
		{			
			widget.alpha = alpha;
		}	
	}
}
