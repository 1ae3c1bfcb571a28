/*
 * Lays out up to 28 date location buttons in pages of eight, four to a row on two rows, and passes
 * the selected girl's key to each button so its hearts show her date values. A click makes that
 * button the only one selected and stores its index in LocationKey, which each Init clears to 0.
 * After a drag the list springs to the nearest page offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class GirlEventLocationListUI : MonoBehaviour {

	public Transform favLocationBtnPrefab;
	public SpawnPool spawnPool;

	public UIScrollView scrollView;
	public GameObject favLocationParentObj;

	public int LocationKey {
		get;
		private set;
	}

	private List<GirlEventLocationBtnUI> locationBtnList = new List<GirlEventLocationBtnUI>();
	private List<int> positionList = new List<int>();


	private readonly string favLocationBtnFormat = "{0:00}";

	public int globalIndex;
	public int TotalListCount;
	private int tmpLocationMaxCount = 29;

	public void Init(int selectedKey) {
		spawnPool.DespawnAll();

		LocationKey = 0;

		locationBtnList.Clear();
		positionList.Clear();
		positionList.Add(0);

		// Computed in integers; a 1920x1080 screen gives 1706.
		int pannelWidth = Screen.width * 960 / Screen.height;

		float divSize = pannelWidth * 0.25f;
		float haldDivSize = divSize * 0.5f;
		Vector3 position = new Vector3((haldDivSize + divSize) * -1, 200, 0);

		int eventLocationMaxCount = Mathf.Min(tmpLocationMaxCount, GameData.GirlEventLocationInfoz.Size);

		for (int i = 1; i < eventLocationMaxCount; i++) {

			Transform keyTrans = spawnPool.Spawn(favLocationBtnPrefab);

			if (keyTrans == null) {
				continue;
			}

			keyTrans.parent = favLocationParentObj.transform;
			keyTrans.name = string.Format(favLocationBtnFormat, i);
			keyTrans.localScale = favLocationBtnPrefab.localScale;
			keyTrans.localPosition = position;

			// Index 8 is the first on page 1, and 16 and 24 begin pages 2 and 3.
			int pageIdx = i / 8;

			float addPosition = (haldDivSize + divSize) * -1 + (pannelWidth * pageIdx);

			// At i 8 with a width of 1706, offset -1706 is stored for page 1 and the next button
			// starts at x -639.75 + 1706 = 1066.25, y 200.
			if (i % 8 == 0) {
				positionList.Add((pageIdx * pannelWidth) * -1);
				position = new Vector3(addPosition, 200, 0);

				// Ends as the page count: if the last index is 8 it stays 1, because button 8
				// still sits on the first page; for a last index from 9 to 15 it is 2.
				TotalListCount = pageIdx;
			} else if (i % 4 == 0) {
				position = new Vector3(addPosition, 65, 0);

				TotalListCount = pageIdx + 1;
			} else {
				position.x += divSize;

				TotalListCount = pageIdx + 1;
			}

			GirlEventLocationBtnUI locationBtnUI = keyTrans.GetComponent<GirlEventLocationBtnUI>();
			FavGirlEventLocationInfozData locationData = GameData.GirlEventLocationInfoz.GetEventLocationData(i);


			// Buttons without data stay spawned but are not tracked, so selection never reaches
			// them.
			if (locationData == null) {
				continue;
			}

			locationBtnUI.SetActive(true);
			locationBtnUI.Init(selectedKey, locationData);
			
			locationBtnUI.onClickItem = OnClickLocationBtn;
			locationBtnUI.dragScrollView.scrollView = GetComponent<UIScrollView>();
			
			locationBtnList.Add(locationBtnUI);
		}

		// Returns to the first page before the scroll view recalculates its bounds.
		gameObject.transform.localPosition = Vector3.zero;
		scrollView.ResetPosition();
	}

	public void OnClickLocationBtn(int locationKey, GirlEventLocationBtnUI locationBtn) {

		for (int i = 0; i < locationBtnList.Count; i++) {
			locationBtnList[i].Selected(false);
		}
		
		locationBtn.Selected(true);
		LocationKey = locationKey;
	}


	public void OnDragFinished() {

		Vector3 pos = transform.localPosition;
		float x = pos.x;

		int countingIndex = 0;

		// The nearest stored page offset wins, and a tie goes to the earlier page.
		float closest = Mathf.Abs(positionList[0] - x);
		for (int i = 0; i < positionList.Count; i++) {
			if (Mathf.Abs(positionList[i] - x) < closest) {
				countingIndex = i;
				closest = Mathf.Abs(positionList[i] - x);
			}
		}

		pos.x = positionList[countingIndex];

		SpringPanel.Begin(gameObject, pos, 20f);
		// Records the index of the page now shown.
		globalIndex = countingIndex;
	}

}
