/*
 * Draws one exploration slot row. Init hides every button and state object, shows stars for the
 * slot's rating, then picks a single state by comparing the slot index with the user's slot count
 * and checking active missions: locked, next slot to buy, mission running, mission finished, or
 * empty. For a running mission it shows the time left and a quick-finish price, and arms Update to
 * call Init again when the shown minute changes. Button handlers start a mission, finish one early
 * for cash, collect a finished one, or buy the slot, each through NetworkManager, then redraw this
 * row or reset the ExplorePanel.
 */
using UnityEngine;
using System;

public class ExploreItem : MonoBehaviour
{
	public UISprite BGSprite;
	public UILabel TitleLabel;
	public PlayingCardItem cardItem;
	public GameObject SendExploreBtnObj;
	public GameObject RewardBtnObj;
	public GameObject ClearNowBtnObj;
	public GameObject BuySlotBtnObj;
	public GameObject CannotBuySlotBtnObj;
	public GameObject InactiveObj;
	public GameObject RemainTimeObj;
	public GameObject CompleteObj;
	public GameObject[] Stars;
	public UILabel SendExploreBtnLabel;
	public UILabel RewardBtnLabel;
	public UILabel ClearNowCashLabel;
	public UILabel BuySlotCashLabel;
	public UILabel CannotBuySlotCashLabel;
	public UILabel RemainTimeHourLabel;
	public UILabel RemainTimeCenterLabel;
	public UILabel RemainTimeMinuteLabel;
	public UILabel CompleteLabel;

	private int BuyPrice;

	/// <summary>
	/// Parts of the last computed remaining or overdue time; second also sets the refresh delay.
	/// </summary>
	private int hours;
	private int minutes;
	private int second;

	/// <summary>
	/// Seconds until Init runs again; -1, or any value at or below zero, means no refresh is
	/// pending.
	/// </summary>
	private float updateTime = -1;

	private static readonly string BuySlotShopItemNameFormat = "Shop_BuyItem_ExploreSlot{0}";
	private ExploreInfozData infozData;
	private ShopInfozData buySlotShopData;

	private void Start()
	{
		SendExploreBtnLabel.text = LanguageData.UIString( LanguageKey.ExploreItem_SendExplore_Label );
		RewardBtnLabel.text = LanguageData.UIString( LanguageKey.ExploreItem_Reward_Label );
		CompleteLabel.text = LanguageData.UIString( LanguageKey.ExploreItem_Complete_Label );
	}

	private void Update()
	{
		if( updateTime > 0 )
		{
			updateTime -= Time.deltaTime;

			if( updateTime <= 0 )
			{
				updateTime = -1;
				Init( infozData );
			}
		}
	}

	public void Init( ExploreInfozData infozData )
	{
		this.infozData = infozData;

		// Slot indices are compared with this count: an index equal to it is the next slot to buy,
		// a larger one is locked, and a smaller one is open.
		int userExploreSlot = UserData.Instance.ExploreSlot;

		SendExploreBtnObj.SetActive( false );
		RewardBtnObj.SetActive( false );
		ClearNowBtnObj.SetActive( false );
		BuySlotBtnObj.SetActive( false );
		CannotBuySlotBtnObj.SetActive( false );
		InactiveObj.SetActive( false );
		RemainTimeObj.SetActive( false );
		CompleteObj.SetActive( false );
		cardItem.gameObject.SetActive( false );

		for( int i = 0 ; i < Stars.Length ; i++ )
		{
			if( i < infozData.nStar )
			{
				Stars[i].SetActive( true );
			}
			else
			{
				Stars[i].SetActive( false );
			}
		}

		int idx = infozData.nIdx;
		// The title uses the one-based slot number, e.g. nIdx 0 formats LanguageKey.Explore_Name_x
		// with 1.
		TitleLabel.text = LanguageData.UIString( string.Format( LanguageKey.Explore_Name_x, idx + 1 ) );

		// Cleared on each Init, so OnClickedBuySlotBtn sees a shop entry only while this slot is
		// drawn as locked or buyable.
		buySlotShopData = null;

		if( idx > userExploreSlot )
		{
			CannotBuySlotBtnObj.SetActive( true );
			InactiveObj.SetActive( true );

			// The shop entry is keyed by the one-based slot number, e.g. index 4 looks up
			// Shop_BuyItem_ExploreSlot5; a missing entry shows a price of 0.
			string shopIdxName = string.Format( BuySlotShopItemNameFormat, idx + 1 );
			buySlotShopData = GameData.shops.GetShopItemByItemNameKey( shopIdxName );

			int cash = buySlotShopData != null ? buySlotShopData.nBuyValue : 0;
			CannotBuySlotCashLabel.text = cash.ToString();
		}
		else if( idx == userExploreSlot )
		{
			// In the KR area the next slot from index 3 upward is drawn as not buyable; below
			// that, and in any other area, it can be bought.
			if( GlobalVariables.areaCode == AreaCode.KR )
			{
				if( idx >= 3 )
				{
					CannotBuySlotBtnObj.SetActive( true );
				}
				else
				{
					BuySlotBtnObj.SetActive( true );
				}
			}
			else
			{
				BuySlotBtnObj.SetActive( true );
			}

			InactiveObj.SetActive( true );

			string shopIdxName = string.Format( BuySlotShopItemNameFormat, idx + 1 );
			buySlotShopData = GameData.shops.GetShopItemByItemNameKey( shopIdxName );

			int cash = buySlotShopData != null ? buySlotShopData.nBuyValue : 0;
			BuySlotCashLabel.text = cash.ToString();
		}
		else if( UserData.Instance.ExploreMissions.ContainsKey( idx ) )
		{
			ExploreData userExploreData = UserData.Instance.ExploreMissions[idx];

			DateTime exploreStartTime = LAUtils.LocalTimeFromEpoch1000( userExploreData.startTime );
			DateTime exploreEndTime = exploreStartTime + TimeSpan.FromMilliseconds( userExploreData.exploreTime );
			// The local clock is shifted by the server offset, so the end time is compared against
			// server time.
			DateTime nowTime = DateTime.Now + NetworkManager.ServerTimeOffset;

			UserCardData cardData = UserData.Instance.GetCard( userExploreData.cardInvenIdx );
			// Without the card the row keeps only its stars and title, with every button hidden.
			if( cardData == null )
			{
				DebugEx.LogError( "null card data" );
				return;
			}

			PlayingCardInfozData playingCardInfo = GameData.playingCards.GetPlayingCard( cardData.cardInfoIdx );
			cardItem.Init( userExploreData.cardInvenIdx, playingCardInfo, cardData.exp, cardData.locking );
			cardItem.gameObject.SetActive( true );

			if( nowTime >= exploreEndTime )
			{
				RemainTimeObj.SetActive( true );

				// Past the end, the timer counts overdue time plus one minute, e.g. 2h 30m past
				// the end shows +2 and 31.
				TimeSpan remainTime = ( nowTime - exploreEndTime ) + TimeSpan.FromMinutes( 1 );
				hours = (int)remainTime.TotalHours;    // 소숫점은날림
				minutes = remainTime.Minutes;
				second = remainTime.Seconds;

				// Colour bands by overdue hours: under 6 green, 6 to 11 yellow, and 12 or more red
				// with the hour shown as +12.
				if( hours < 6 )
				{
					RemainTimeHourLabel.color = Color.green;
					RemainTimeCenterLabel.color = Color.green;
					RemainTimeMinuteLabel.color = Color.green;
					RemainTimeHourLabel.text = "+" + hours;
				}
				else if( hours >= 6 && hours < 12 )
				{
					RemainTimeHourLabel.color = Color.yellow;
					RemainTimeCenterLabel.color = Color.yellow;
					RemainTimeMinuteLabel.color = Color.yellow;
					RemainTimeHourLabel.text = "+" + hours;
				}
				else if( hours >= 12 )
				{
					RemainTimeHourLabel.color = Color.red;
					RemainTimeCenterLabel.color = Color.red;
					RemainTimeMinuteLabel.color = Color.red;
					RemainTimeHourLabel.text = "+" + 12;
					RemainTimeMinuteLabel.text = "00";
				}

				// 보여줄때는 00m 처럼 보여줘야한다.
				RemainTimeMinuteLabel.text = string.Format( "{0:00}", minutes );

				// This branch arms no refresh of its own.
				RewardBtnObj.SetActive( true );
			}
			else
			{
				ClearNowBtnObj.SetActive( true );

				RemainTimeObj.SetActive( true );

				// The extra minute rounds the shown time up, e.g. 1h 20m 40s left displays 1 and
				// 21.
				TimeSpan remainTime = ( exploreEndTime - nowTime ) + TimeSpan.FromMinutes( 1 ); ;
				hours = (int)remainTime.TotalHours;    // 소숫점은날림
				minutes = remainTime.Minutes;
				second = remainTime.Seconds;

				RemainTimeHourLabel.text = hours.ToString();

				// 보여줄때는 00m 처럼 보여줘야한다.
				RemainTimeMinuteLabel.text = string.Format( "{0:00}", minutes );

				// Refreshes once the seconds part has run out, e.g. with 40 seconds left in the
				// current minute, Init runs again after 41 seconds and the shown minute drops.
				updateTime = second + 1;

				// 가격 계산
				ExploreInfozData explore = GameData.explores.GetExplore( idx );
				// Charges nQuickCashPerHour for each started hour, using the Hours part of the
				// remaining span plus one, e.g. 1h 20m left at 10 per hour costs 20.
				int cash = ( ( exploreEndTime - nowTime ).Hours + 1 ) * explore.nQuickCashPerHour;
				ClearNowCashLabel.text = cash.ToString();
			}
		}
		else
		{
			SendExploreBtnObj.SetActive( true );
		}
	}

	public void OnClickedExploreStartBtn()
	{
		// 카드 선택으로 넘어간다.
		ExploreTimePanel.SetExplore( infozData.nIdx );
		// The slot index is handed to ExploreTimePanel before moving to the card picker, which
		// later hands over the chosen card in the same way.
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_EXPLORE_CARD );
	}

	public void OnClickedExploreClearNowBtn()
	{
		// Only a slot with an active mission can be finished early.
		if( UserData.Instance.ExploreMissions.ContainsKey( infozData.nIdx ) == false )
		{
			DebugEx.LogError( "no explore mission in userdata" );
			return;
		}

		ExploreData userExploreData = UserData.Instance.ExploreMissions[infozData.nIdx];

		DateTime exploreStartTime = LAUtils.LocalTimeFromEpoch1000( userExploreData.startTime );
		DateTime exploreEndTime = exploreStartTime + TimeSpan.FromMilliseconds( userExploreData.exploreTime );
		DateTime nowTime = DateTime.Now + NetworkManager.ServerTimeOffset;

		// Uses the same per-started-hour price as the row, recomputed at click time from
		// infozData.
		int cash = ( ( exploreEndTime - nowTime ).Hours + 1 ) * infozData.nQuickCashPerHour;

		CommonPopup.Instance.SetPopup(
			LanguageData.UIString( LanguageKey.Explore_Popup_Title ),
			string.Format( LanguageData.UIString( LanguageKey.Explore_ClearNowPopup_Dsec ), cash ),
			() =>
			{
				// Cash is checked locally before any request; if it falls short, only an
				// information popup appears.
				if( UserData.Instance.Cash < cash )
				{
					CommonPopup.Instance.SetPopup(
					LanguageData.UIString( LanguageKey.Shop_InsufficientCash_PopupTitle ),
					LanguageData.UIString( LanguageKey.Shop_InsufficientCash_PopupDesc ),
					null, null, false );
				}
				else
				{
					LoadingSpinner.Instance.Show();
					// Passes true here, while OnClickedExploreRewardBtn passes false for the same
					// request.
					NetworkManager.ExploreEnd( infozData.nIdx, true, ( Protocol p ) =>
					{
						LoadingSpinner.Instance.Hide();

						MSGSM_Explore_End protocol = p as MSGSM_Explore_End;
						if( protocol == null || protocol.MSGHeader.bResult == false )
							return;

						// Init re-initialises cardItem only if the slot still has a mission;
						// otherwise cardItem keeps the card from the earlier draw, and its Exp is
						// passed as the old value beside the card's current exp.
						Init( infozData );

						ExplorePanel explorePanel = FindObjectOfType<ExplorePanel>();
						UserCardData userCardData = UserData.Instance.GetCard( cardItem.Key );
						if( userCardData == null )
						{
							DebugEx.LogError( "null user card" );
							return;
						}

						explorePanel.ShowResult( cardItem, cardItem.Exp, userCardData.exp );
					} );
				}
			},
			() =>
			{
				return;
			}, false );
	}

	public void OnClickedExploreRewardBtn()
	{
		// Indexes ExploreMissions directly, so the reward button must only be visible while this
		// slot has a mission.
		ExploreData userExploreData = UserData.Instance.ExploreMissions[infozData.nIdx];
		UserCardData userCardData = UserData.Instance.GetCard( userExploreData.cardInvenIdx );
		if( userCardData == null )
		{
			DebugEx.LogError( "null card data" );
			return;
		}

		int oldExp = userCardData.exp;

		LoadingSpinner.Instance.Show();
		NetworkManager.ExploreEnd( infozData.nIdx, false, ( Protocol p ) =>
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_Explore_End protocol = p as MSGSM_Explore_End;
			if( protocol == null || protocol.MSGHeader.bResult == false )
				return;

			Init( infozData );

			ExplorePanel explorePanel = FindObjectOfType<ExplorePanel>();
			UserCardData resultCardData = UserData.Instance.GetCard( cardItem.Key );
			if( resultCardData == null )
			{
				DebugEx.LogError( "null user card" );
				return;
			}

			explorePanel.ShowResult( cardItem, cardItem.Exp, resultCardData.exp );
		} );
	}

	public void OnClickedBuySlotBtn()
	{
		// buySlotShopData is set only when Init drew a locked or buyable state and the shop had a
		// matching entry.
		if( buySlotShopData == null )
		{
			DebugEx.LogError( "null shop infoz data" );
			return;
		}

		CommonPopup.Instance.SetPopup(
			LanguageData.UIString( LanguageKey.Explore_BuySlot_PopupTitle ),
			string.Format( LanguageData.UIString( LanguageKey.Explore_BuySlot_PopupDesc ), buySlotShopData.nBuyValue ),
			BuySlot,
			null, false );
	}

	private void BuySlot()
	{
		// The price is checked against local cash before the purchase request is sent.
		if( UserData.Instance.Cash < buySlotShopData.nBuyValue )
		{
			CommonPopup.Instance.SetPopup(
			LanguageData.UIString( LanguageKey.Shop_InsufficientCash_PopupTitle ),
			LanguageData.UIString( LanguageKey.Shop_InsufficientCash_PopupDesc ),
			null, null, false );
			return;
		}

		LoadingSpinner.Instance.Show();
		NetworkManager.BuyItem( buySlotShopData.nIdx, true, ( Protocol p ) =>
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_SHOP_BUY_ITEM protocol = p as MSGSM_SHOP_BUY_ITEM;
			if( protocol == null || protocol.MSGHeader.bResult == false )
				return;

			ExplorePanel explorePanel = FindObjectOfType<ExplorePanel>();
			if( explorePanel != null )
			{
				// On success the ExplorePanel, if one exists, is reset instead of redrawing only
				// this row.
				explorePanel.Reset();
			}
		} );
	}
}
