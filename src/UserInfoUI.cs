/*
 * Shows the player's header: title, nickname, rank and its progress, stamina with a refill
 * countdown, money, cash and friend points. It also handles the header's chat, title and shop
 * buttons. UpdateInfo redraws from UserData and runs at Start and whenever UserData fires
 * OnChangeDelegate, while Update refreshes only the stamina countdown each frame. Awake publishes
 * the static Instance and OnDestroy clears it and unsubscribes, so other code can reach the header
 * while it exists.
 */
using UnityEngine;

public class UserInfoUI : MonoBehaviour
{
    public static UserInfoUI Instance { get; private set; }

    private static readonly string staminaFormat = "{0}/{1}";
    private static readonly string rankFormat = "{0:00}";
    private static readonly string staminaTimeFormat = "{0}:{1:00}";

    public UILabel TitleLabel;
    public UILabel NicknameLabel;
    public UILabel StaminaLabel;
    public UILabel StaminaTimeLabel;
    public UILabel RankLabel;
    public UILabel MoneyLabel;
    public UILabel CashLabel;
    public UILabel FPLabel;
    private static float sliderMin = 0.15f;
    public UISlider StaminaBarSlider;
    public UILabel StaminaTitleLabel;
    public UILabel RankTitleLabel;
    public UISprite RankExpSprite;

    /// <summary>
    /// SetEnable sets only this flag, so it blocks the button handlers and never stops Update
    /// (Behaviour.enabled is left alone).
    /// </summary>
    private bool buttonsEnabled;

    void Awake()
    {
        Instance = this;
        buttonsEnabled = true;
    }

    // Use this for initialization
    void Start()
    {
        StaminaTitleLabel.text = LanguageData.UIString(LanguageKey.CommonUserInfo_Stamina_Label);
        RankTitleLabel.text = LanguageData.UIString(LanguageKey.CommonUserInfo_Rank_Label);
        UpdateInfo();
        // Subscribing after the first UpdateInfo fills the labels at once. The matching Remove in
        // OnDestroy keeps UserData from calling a destroyed component.
        UserData.Instance.OnChangeDelegate.Add(UpdateInfo);
    }

    void OnDestroy()
    {
        UserData.Instance.OnChangeDelegate.Remove(UpdateInfo);
        Instance = null;
    }

    void UpdateInfo()
    {
        int playertitle = UserData.Instance.PlayerTitleIdx;
        // A negative title index falls back to title 0.
        if (playertitle < 0) playertitle = 0;
        TitleLabel.text = LanguageData.PlayerTitle(playertitle);
        NicknameLabel.text = UserData.Instance.Nickname;
        
        int rank = UserData.Instance.Rank;
        // Progress counts only the experience above the current rank's threshold. Exp 1250 with a
        // threshold of 1000 and needExp 500 fills the sprite to 0.5.
        int exp = UserData.Instance.Exp - GameData.ranks.GetExp(rank);
        int needExp = GameData.ranks.GetNeedExp(rank);

        RankLabel.text = string.Format(rankFormat, rank);
        RankExpSprite.fillAmount = (float)exp / (float)needExp;
        

        int stamina = UserData.Instance.StaminaNow;
        int staminaMax = UserData.Instance.StaminaMax;
        StaminaLabel.text = string.Format(staminaFormat, stamina, staminaMax);
        // Stamina 30 of 50 gives 0.6.
        SetStaminaSlider((float)stamina / (float)staminaMax);

        if (UserData.Instance.StaminaNow < UserData.Instance.StaminaMax)
        {
            StaminaTimeLabel.gameObject.SetActive(true);
        }
        else
        {
            StaminaTimeLabel.gameObject.SetActive(false);
        }

        MoneyLabel.text = UserData.Instance.Money.ToString();
        CashLabel.text = UserData.Instance.Cash.ToString();

        // When friend points reach the combined cap from rank and VIP level, the number is wrapped
        // in an NGUI color tag, [ff2200] ... [-], to color it.
        if(UserData.Instance.FriendPointNow >= GameData.ranks.GetMaxFP(UserData.Instance.Rank) + GameData.VIPLevels.GetMaxFP(UserData.Instance.VIPLevel))
        {
            FPLabel.text = "[ff2200]" + UserData.Instance.FriendPointNow.ToString() + "[-]";
        }
        else
        {
            FPLabel.text = UserData.Instance.FriendPointNow.ToString();
        }
        
    }

    void Update()
    {
        // The countdown is refreshed only while stamina is below max. UpdateInfo hides the label
        // once stamina is full, so its last text is never shown.
        if (UserData.Instance.StaminaNow < UserData.Instance.StaminaMax)
        {
            UserData.Instance.UpdateStaminaTime();

            float remainTime = UserData.Instance.StaminaRemainTime;
            // Seconds are truncated before the split, so 125.7 s shows as 2:05.
            int min = (int)remainTime / 60;
            int sec = (int)remainTime % 60;

            StaminaTimeLabel.text = string.Format(staminaTimeFormat, min, sec);
        }
    }

    void SetStaminaSlider(float value)
    {
        // Zero hides the bar entirely. Any positive value shows at least 0.15, so 3 of 50 stamina
        // (0.06) still shows a visible sliver.
        if (value == 0)
        {
            StaminaBarSlider.gameObject.SetActive(false);
        }
        else
        {
            StaminaBarSlider.gameObject.SetActive(true);
            StaminaBarSlider.value = Mathf.Clamp(value, sliderMin, 1.0f);
        }
    }

    #region UI Event Method

    public void OnChatBtnClicked()
    {
        // Chat and shop are blocked during the tutorial, where a step other than -1 means the
        // tutorial is running, but the title button is not.
        if (TutorialUI.TutorialStep != -1)
            return;
        if (buttonsEnabled == false)
            return;

        if (ChatBoxUI.Instance.IsShow == false)
        {
            // Opening chat is blocked on the card info panel, while hiding it is always allowed.
            if (MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CARD_INFO)
                return;
            ChatBoxUI.Instance.Show();
        }
        else
        {
            ChatBoxUI.Instance.Hide();
        }
    }

    public void OnTitleBtnClicked()
    {
        if (buttonsEnabled == false)
            return;
        if (MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CARD_INFO)
            return;
        MainMenuPanelManager.Instance.TitlePopup.Show();
    }

    public void OnShopBtnClicked()
    {
        if (buttonsEnabled == false)
            return;
        if (TutorialUI.TutorialStep != -1)
            return;
        if (MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CARD_INFO)
            return;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);
    }
    
    #endregion
    public void SetEnable(bool enable)
    {
        // The flag stays at the last value passed, and Awake starts it at true.
        buttonsEnabled = enable;
    }
}
