using UnityEngine;

/// <summary>
/// The player's decks, shared by the hangar and the formation select panel through
/// MainMenuPanelManager. One deck shows at a time: the selected deck, kept by UserData. The panel
/// using the list sets onChangeFormation and onClickItem and clears them when it hides.
/// </summary>
public class FormationListUI : MonoBehaviour
{
	public FormationUI[] formations;

	public delegate void OnChangeFormationDel(FormationUI formation);
	public OnChangeFormationDel onChangeFormation;

	public delegate void OnClickItemDel(int formationIndex, int cardIndex, PlayingCardItem item);
	public OnClickItemDel onClickItem;

	/// <summary>
	/// UserData's selected deck, limited to the decks this list has.
	/// </summary>
	public int SelectedFormation
	{
		get { return Mathf.Clamp(UserData.Instance.SelectedDeck, 0, formations.Length - 1); }
	}

	void Awake()
	{
		for (int i = 0; i < formations.Length; i++) {
			int formationIndex = i;
			formations[i].onClickItem = delegate(int cardIndex, PlayingCardItem item) {
				if (onClickItem != null) {
					onClickItem(formationIndex, cardIndex, item);
				}
			};
		}
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	/// <summary>
	/// Refills every deck from UserData.Formations (a deck the player does not have stays empty)
	/// and shows the selected one.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < formations.Length; i++) {
			formations[i].Init(i < UserData.Instance.Formations.Count ? UserData.Instance.Formations[i] : null);
		}
		ShowSelected();
	}

	public void OnClickNextBtn()
	{
		Select(SelectedFormation + 1);
	}

	public void OnClickPrevBtn()
	{
		Select(SelectedFormation - 1);
	}

	/// <summary>
	/// Past the last deck comes the first again, and the other way round.
	/// </summary>
	void Select(int idx)
	{
		UserData.Instance.SelectedDeck = (idx + formations.Length) % formations.Length;
		ShowSelected();
		if (onChangeFormation != null) {
			onChangeFormation(formations[SelectedFormation]);
		}
	}

	void ShowSelected()
	{
		int selected = SelectedFormation;
		for (int i = 0; i < formations.Length; i++) {
			formations[i].gameObject.SetActive(i == selected);
		}
	}
}
