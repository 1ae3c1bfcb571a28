/*
 * Builds a paged grid of girl buttons from a spawn pool, four to a row on two rows, and after a
 * drag snaps the list to the nearest page. Init picks which owned girl is selected, keeping the
 * choice across calls in a static key, and reports it through the callback. Clicks move the
 * highlight and report again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GirlEventListUI : MonoBehaviour {

	public delegate void OnCallBack(int selectedKey);

	public Transform favGirlBtnPrefab;
	public SpawnPool spawnPool;

	public UIScrollView scrollView;
	public GameObject favGirlsParentObj;

	private List<GirlEventBtnUI> girlBtnList = new List<GirlEventBtnUI>();
	private List<int> positionList = new List<int>();

	public OnCallBack selectedCallback;
	/// <summary>
	/// Static, so the last choice outlives the component; 0 means nothing has been chosen yet.
	/// </summary>
	private static int selectedKey = 0;

	private readonly string girlBtnListFormat = "{0:00}";

	public int globalIndex;
	public int TotalListCount;

	/// <summary>
	/// Indices start at 1, so at most eight buttons are built.
	/// </summary>
	private int tmpMaxGirlCount = 9;

	public void Reset() {
		spawnPool.DespawnAll();
	}

	public void Init(OnCallBack callback) {
		DebugEx.Log("GirlEventListUI.Init()");
		spawnPool.DespawnAll();
		girlBtnList.Clear();
		positionList.Clear();

		positionList.Add(0);

		selectedCallback = callback;

		// Panel width in UI units for a 960-high layout, computed in integers; 1920x1080 gives
		// 1706.
		int pannelWidth = Screen.width * 960 / Screen.height;

		float divSize = pannelWidth * 0.25f;
		float haldDivSize = divSize * 0.5f;
		// For a width of 1706, divSize is 426.5 and the first button sits at x -639.75, y 200.
		Vector3 position = new Vector3((haldDivSize + divSize) * -1, 200, 0);

		int favGirlMaxCount = Mathf.Min(tmpMaxGirlCount, GameData.GirlListInfoz.Size);

		DebugEx.Log("favGirlMaxCount = " + favGirlMaxCount);

		for (int i = 1; i < favGirlMaxCount; i++ ) {

			Transform keyTrans = spawnPool.Spawn(favGirlBtnPrefab);

			if (keyTrans == null) {
				continue;
			}

			keyTrans.parent = favGirlsParentObj.transform;
			keyTrans.name = string.Format(girlBtnListFormat, i);
			keyTrans.localScale = favGirlBtnPrefab.localScale;
			// The button takes the current position before it is advanced, so the branch below
			// places the next one: buttons 1 to 4 land at x -639.75, -213.25, 213.25 and 639.75 on
			// y 200, and buttons 5 to 8 on y 65.
			keyTrans.localPosition = position;

			int pageIdx = i / tmpMaxGirlCount;

			float addPosition = (haldDivSize + divSize) * -1 + (pannelWidth * pageIdx);

			if ( i % 8 == 0) {
				positionList.Add((pageIdx * pannelWidth) * -1);
				position = new Vector3(addPosition, 200, 0);

				TotalListCount = pageIdx;
			} else if(i % 4 == 0) {
				position = new Vector3(addPosition, 65, 0);

				TotalListCount = pageIdx + 1;
			} else {
				position.x += divSize;

				TotalListCount = pageIdx + 1;
			}
	
			GirlEventBtnUI eventBtnUI = keyTrans.GetComponent<GirlEventBtnUI>();
			eventBtnUI.SetActive(false);
			FavGirlListInfozData favGirlInfo = GameData.GirlListInfoz.GetFavGirlData(i);

			// A button with no data stays spawned but inactive and is not added to girlBtnList.
			if (favGirlInfo == null) {
				DebugEx.Log("Error: FavGirlListInfozData (" + i + ")");
				continue;
			}

			eventBtnUI.SetActive(true);
			eventBtnUI.Init(favGirlInfo);
			eventBtnUI.SetEnable(true);
			eventBtnUI.onClickItem = OnClickGirlBtn;
			eventBtnUI.dragScrollView.scrollView = GetComponent<UIScrollView>();

  
			// SetEnable(false) is called for owned girls. The button whose favGirlKey matches the
			// remembered key is selected, or the first owned girl when no key is remembered, and
			// the list moves to that button's page.
			if (UserData.Instance.Girls.ContainsKey(favGirlInfo.nGirlIdx)) {
				eventBtnUI.SetEnable(false);

				if(eventBtnUI.favGirlKey == selectedKey || selectedKey == 0) {

					selectedKey = favGirlInfo.nIdx;

					eventBtnUI.Selected(true);
					selectedCallback(selectedKey);
					gameObject.transform.localPosition = new Vector3(pageIdx * pannelWidth * -1, 0, 0);
				}
			}

			girlBtnList.Add(eventBtnUI);
		}

		scrollView.ResetPosition();
	}

	public void OnClickGirlBtn(int key, GirlEventBtnUI btn ) {

		for (int i = 0; i < girlBtnList.Count; i++) {
			girlBtnList[i].Selected(false);
		}

		btn.Selected(true);
		selectedKey = key;

		selectedCallback(selectedKey);
	}

	public void OnDragFinished() {

		Vector3 pos = transform.localPosition;
		float x = pos.x;

		int countingIndex = 0;

		// The strict comparison keeps the earlier page on a tie; with offsets 0 and -1706 and x
		// -900, the distances are 900 and 806, so the list snaps to -1706.
		float closest = Mathf.Abs(positionList[0] - x);
		for (int i = 0; i < positionList.Count; i++) {
			if (Mathf.Abs(positionList[i] - x) < closest) {
				countingIndex = i;
				closest = Mathf.Abs(positionList[i] - x);
			}
		}

		pos.x = positionList[countingIndex];

		SpringPanel.Begin(gameObject, pos, 20f);
		globalIndex = countingIndex;

	}

}
