/// <summary>
/// Command codes of the game protocol, carried in every message's MSGHeader.nCmd. A request (CM_)
/// takes an even number and its reply (SM_) the number after it; messages of one area share a
/// block of codes, and no two messages share a code.
/// </summary>
public class MSG
{
	/// <summary>
	/// Each code is a const int, so its number is copied into every calling assembly at compile
	/// time. A changed value only takes effect in code that is rebuilt.
	/// </summary>
	public static class Value
	{
		// 상점, 아이템
		public const int CM_USE_ITEM						= 10400;
		public const int SM_USE_ITEM						= 10401;

		// 카드
		public const int CM_CARD_GET						= 10500;
		public const int SM_CARD_GET						= 10501;
		/// <summary>
		/// Within an area, pairs are spaced ten apart, as in 10500 and then 10510. Codes 2 to 9 of
		/// each step stay free.
		/// </summary>
		public const int CM_CARDZ_SET						= 10510;
		public const int SM_CARDZ_SET						= 10511;
		/// <summary>
		/// Player upgrade and skill codes start the 10600 hundred while still under the card
		/// heading. They run from 10600/10601 to 10640/10641.
		/// </summary>
		public const int CM_PLAYER_UPGRADE					= 10600;
		public const int SM_PLAYER_UPGRADE					= 10601;
		public const int CM_PLAYER_EVOLUTION				= 10610;
		public const int SM_PLAYER_EVOLUTION				= 10611;
		public const int CM_UPGRADE_ACTIVE_SKILL			= 10620;
		public const int SM_UPGRADE_ACTIVE_SKILL			= 10621;
		public const int CM_UPGRADE_EVADE_SKILL				= 10630;
		public const int SM_UPGRADE_EVADE_SKILL				= 10631;
		public const int CM_CARD_UPGRADE_WINGMAN			= 10640;
		public const int SM_CARD_UPGRADE_WINGMAN			= 10641;
		/// <summary>
		/// Selling a card takes 11000, the first code of the 11000 hundred. It sits just below the
		/// shop purchases at 11010 even though it is grouped with the cards.
		/// </summary>
		public const int CM_SHOP_SELL_CARD					= 11000;
		public const int SM_SHOP_SELL_CARD					= 11001;

		// 상점
		public const int CM_SHOP_BUY_ITEM					= 11010;
		public const int SM_SHOP_BUY_ITEM					= 11011;
		public const int CM_SHOP_BUY_GHEM					= 11020;
		public const int SM_SHOP_BUY_GHEM					= 11021;

		// 결제
		public const int CM_IAP								= 11200;
		public const int SM_IAP								= 11201;
		/// <summary>
		/// The purchase check, 11210/11211, follows the receipt pair 11200/11201 in the same
		/// payment hundred.
		/// </summary>
		public const int CM_CHECK_IAP						= 11210;
		public const int SM_CHECK_IAP						= 11211;

		// 채팅, 쪽지
		public const int CM_CHAT_SEND						= 12000;
		public const int SM_CHAT_SEND						= 12001;
		public const int CM_NOTE_GET						= 12010;
		public const int SM_NOTE_GET						= 12011;
		public const int CM_NOTE_SEND						= 12020;
		public const int SM_NOTE_SEND						= 12021;

		// 도전 모드
		public const int CM_CHALLENGE_MISSION_INFO			= 12600;
		public const int SM_CHALLENGE_MISSION_INFO			= 12601;
		public const int CM_CHALLENGE_MISSION_UPDATE		= 12610;
		public const int SM_CHALLENGE_MISSION_UPDATE		= 12611;
		public const int CM_CHALLENGE_MISSION_RESET			= 12620;
		public const int SM_CHALLENGE_MISSION_RESET			= 12621;

		// 업적, 칭호
		public const int CM_ACHIEVEMENT_REQ					= 13000;
		public const int SM_ACHIEVEMENT_REQ					= 13001;
		/// <summary>
		/// The achievement area steps by ten from 13000/13001 to 13030/13031.
		/// </summary>
		public const int CM_ACHIEVEMENT_ALL_REQ				= 13010;
		public const int SM_ACHIEVEMENT_ALL_REQ				= 13011;
		public const int CM_PLAYERTITLE_SET					= 13020;
		public const int SM_PLAYERTITLE_SET					= 13021;
		public const int CM_GETACHIEVEMENTINFOZ_UPDATE		= 13030;
		public const int SM_GETACHIEVEMENTINFOZ_UPDATE		= 13031;

		// 트리거 팝업
		public const int CM_TRIGGER_POPUP					= 13100;
		public const int SM_TRIGGER_POPUP					= 13101;

		// 시크릿 카드, 초월, 카드 조각, 잠금
		public const int CM_USE_SECRETCARD					= 13400;
		public const int SM_USE_SECRETCARD					= 13401;
		public const int CM_CARD_TRANSCEND					= 13410;
		public const int SM_CARD_TRANSCEND					= 13411;
		/// <summary>
		/// Secret card, transcend, card piece and locking codes share the 13400 hundred, spaced ten
		/// apart up to 13430/13431.
		/// </summary>
		public const int CM_CARD_USE_CARDPIECE				= 13420;
		public const int SM_CARD_USE_CARDPIECE				= 13421;
		public const int CM_CARD_LOCKING					= 13430;
		public const int SM_CARD_LOCKING					= 13431;

		// 쿠폰
		public const int CM_USE_COUPON						= 13500;
		public const int SM_USE_COUPON						= 13501;

		// 광고
		public const int CM_VIEWMOVIEAD						= 14200;
		public const int SM_VIEWMOVIEAD						= 14201;
		/// <summary>
		/// Unlike the other areas, the ad codes use two separate hundreds: 14200 for the movie ad
		/// and 14300 for the cross ad.
		/// </summary>
		public const int CM_ADCROSSSHOCK					= 14300;
		public const int SM_ADCROSSSHOCK					= 14301;

		// 작전기지
		public const int CM_OPERATIONBASE_UPGRADE			= 14400;
		public const int SM_OPERATIONBASE_UPGRADE			= 14401;
		public const int CM_OPERATIONBASE_REWARD			= 14410;
		public const int SM_OPERATIONBASE_REWARD			= 14411;
		public const int CM_OPERATIONBASE_GET				= 14420;
		public const int SM_OPERATIONBASE_GET				= 14421;

		// 개발용
		public const int CM_DEV_500_MSG						= 80000;
		public const int SM_DEV_500_MSG						= 80001;
		public const int CM_DEV_MAIL_CLIENT					= 80020;
		public const int SM_DEV_MAIL_CLIENT					= 80021;
		public const int CM_DEV_INFOZALL_RELOAD				= 80030;
		public const int SM_DEV_INFOZALL_RELOAD				= 80031;
		public const int CM_DEV_INFOZ0_RELOAD				= 80040;
		public const int SM_DEV_INFOZ0_RELOAD				= 80041;
		public const int CM_DEV_INFOZ1_RELOAD				= 80050;
		public const int SM_DEV_INFOZ1_RELOAD				= 80051;
		public const int CM_DEV_INFOZ2_RELOAD				= 80060;
		public const int SM_DEV_INFOZ2_RELOAD				= 80061;
		/// <summary>
		/// This pair closes the development range at 80070/80071. Keeping the same step, the next
		/// pair would be 80080/80081.
		/// </summary>
		public const int CM_DEV_SETCASH						= 80070;
		public const int SM_DEV_SETCASH						= 80071;
	}
}
