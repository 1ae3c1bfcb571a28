/*
 * Shows the list of set-deck skills in a draggable scroll panel, filling each row through
 * SetDeckItem. Drag scrolling is turned on only when there are more entries than nDragEnableCount.
 * Hiding the panel empties the list and removes the common title.
 */
using UnityEngine;

public class SetDeckPanel : BasePanel
{
    public CustomDraggablePanel dragPanel;
    public int nDragEnableCount = 4;

    protected override void Start()
    {
        Reset();
    }

    private void Reset()
    {
        // 활성화 목록개수에 따라, 슬롯 스크롤을 활성화 시킴.
        dragPanel.enabled = (GameData.setDeckGameData.Size <= nDragEnableCount) ? false : true;
        dragPanel.Init(GameData.setDeckGameData.NumSetDeckItem,
            (item, idx) => 
            {
                var setDeckItem = item.Target.GetComponent<SetDeckItem>();
                // The list index starts at 0 but the skill is fetched with idx + 1, so the first
                // row shows skill 1.
                setDeckItem.UpdateInfo(GameData.setDeckGameData.GetSetDeckSkill(idx + 1));
                UIDragScrollView scrollView = setDeckItem.GetComponent<UIDragScrollView>();
                // Without a UIDragScrollView bound to this panel, dragging across a row would not
                // scroll the list.
                if (scrollView == null)
                    scrollView = setDeckItem.gameObject.AddComponent<UIDragScrollView>();

                scrollView.scrollView = dragPanel;
            });

        dragPanel.ResetPosition();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.HangarSetDeck_Title_Label), string.Empty);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
        // Re-initialising with zero items and a no-op callback clears the rows while the panel is
        // hidden.
        dragPanel.Init(0, (item, idx) => { });
        dragPanel.ResetPosition();
    }
}
