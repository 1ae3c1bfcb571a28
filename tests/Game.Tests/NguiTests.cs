using UnityEngine;
using Xunit;

/// <summary>
/// Game code resting on the NGUI stand-in: StarUI's sprite label, CommonPopup's labels and buttons,
/// and a card-info model sliding in by a tween.
/// </summary>
public class NguiTests
{
    [Fact]
    public void StarUISetStarShowsOneAtlasSpritePerDigit()
    {
        FrameLoop.Reset();
        UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
        for (int d = 0; d < 10; d++)
            atlas.spriteList.Add(new UISpriteData { name = "LA_BAR_HP_" + d, width = 10 + d, height = 20 });
        StarUI star = new GameObject("star").AddComponent<StarUI>();
        star.curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1f));
        star.label = new GameObject("label").AddComponent<UISpriteLabel>();
        star.label.atlas = atlas;
        star.label.XMargin = 2;
        FrameLoop.Step();

        star.SetStar(12);

        UISprite[] shown = star.label.GetComponentsInChildren<UISprite>();
        Assert.Equal(2, shown.Length);
        Assert.Equal("LA_BAR_HP_1", shown[0].spriteName);
        Assert.Equal("LA_BAR_HP_2", shown[1].spriteName);
        // Each sprite takes its atlas size; the second starts after the first's width and the margin.
        Assert.Equal(11, shown[0].width);
        Assert.Equal(new Vector3(13f, 0f, 0f), shown[1].transform.localPosition);

        // A shorter count hides the sprite it no longer needs.
        star.SetStar(5);
        shown = star.label.GetComponentsInChildren<UISprite>();
        Assert.Single(shown);
        Assert.Equal("LA_BAR_HP_5", shown[0].spriteName);
    }

    [Fact]
    public void CommonPopupShowsItsTextAndRunsTheConfirmCallbackWhenClicked()
    {
        FrameLoop.Reset();
        GameObject go = new GameObject("CommonPopup");
        CommonPopup popup = go.AddComponent<CommonPopup>();
        FrameLoop.FillBlankReferences(go);
        // The confirm button calls the popup through a button message.
        UIButtonMessage confirm = popup.confirmBtnObj.AddComponent<UIButtonMessage>();
        confirm.target = go;
        confirm.functionName = "ClickedConfirmBtn";
        int confirmed = 0;

        popup.SetPopup("Title", "Text", () => confirmed++, null);
        FrameLoop.Step();

        Assert.Equal("Title", popup.titleLabel.text);
        Assert.Equal("Text", popup.descLabel.text);
        Assert.True(popup.popupObj.activeSelf);
        Assert.True(popup.confirmBtnObj.activeSelf);
        Assert.False(popup.closeBtnObj.activeSelf);

        popup.confirmBtnObj.SendMessage("OnClick");
        FrameLoop.Step();

        Assert.Equal(1, confirmed);
        Assert.False(popup.Show);
        Assert.False(popup.popupObj.activeSelf);
        // The callback is used up: a second click runs nothing.
        popup.confirmBtnObj.SendMessage("OnClick");
        Assert.Equal(1, confirmed);
    }

    [Fact]
    public void CardInfoPlaneModelSlidesInOverItsTweenAndStops()
    {
        FrameLoop.Reset();
        CardInfoPlaneModelSimpleUI ui = new GameObject("PlaneModel").AddComponent<CardInfoPlaneModelSimpleUI>();
        ui.modelParent = new GameObject("modelParent").transform;

        ui.StartCoroutine(ui.ShowAnim());
        // ShowAnim starts the model at x -0.3 and tweens it to -0.03 over 0.15 s.
        Assert.Equal(-0.3f, ui.modelParent.localPosition.x);
        FrameLoop.Run(0.1f);
        Assert.InRange(ui.modelParent.localPosition.x, -0.29f, -0.04f);
        FrameLoop.Run(0.1f);

        TweenPosition tween = ui.modelParent.GetComponent<TweenPosition>();
        Assert.False(tween.enabled);
        Assert.Equal(new Vector3(-0.03f, 0f, 0f), ui.modelParent.localPosition);

        // HideAnim reuses the same tween to slide back out.
        ui.StartCoroutine(ui.HideAnim());
        FrameLoop.Run(0.2f);
        Assert.Equal(new Vector3(-0.3f, 0f, 0f), ui.modelParent.localPosition);
    }
}
