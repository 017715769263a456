/*
 * Drives the city screen header: name, level, experience bar, energy and ticket counts with refill
 * countdowns, gold, diamonds, the double-experience badge, the main card avatar, and which
 * activity and gift buttons are visible. OnStart registers handlers for user, game activity and
 * pay activity updates. Refresh calls those same handlers with a null message, because they read
 * only from player data. Refresh runs on start and on every later enable, and each run replays the
 * "play" trigger.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;
using pb;
using commdef;

public class CityUI : MainUI
{
	public GameObject Container;
	public Animator AnimatorCtrl;
	public MiniChat MiniChat;
	[Space]
	public GameObject AvatarContainer;
	public Image AvatarBackground;
	public Image CardAvatar;
	[Space]
	public Text PlayerName;
	public Image ExpBar;
	public Text ExpPercent;
	public Text PlayerLevel;
	public Button AvatarBtn;
	[Space]
	public Text Energy;
	public Text EnergyCountdownText;
	public Text ArenaTicket;
	public Text ArenaTicketCountdownText;
	public Text Gold;
	public Text Diamond;
	public Button EnergyCountdownBtn;
	[Space]
	public GameObject DoubleExp;
	[Space]
	public ScrollRect LeftTopBtnScroll;
	public ActivityButton ActivityBtn;
	public NewbieGiftButton NewbieGiftBtn;
	public LimitedGiftButton LimitedGiftBtn;
	public RuneGiftButton RuneGiftBtn;
	public DemonGiftButton DemonGiftBtn;
	public LightDarkGiftButton LightDarkGiftBtn;
	public MailButton MailBtn;
	public GameObject LeftBottomArrow;

	private Countdown mEnergyCountdown;
	private Countdown mArenaTicketCountdown;

	/// <summary>
	/// Guards OnEnabled until OnStart has run, because Refresh writes to the countdown components
	/// that OnStart adds.
	/// </summary>
	private bool mStarted = false;

	#region MonoBehavior functions

	protected override void OnStart()
	{
		RegisterProtocolEvent<pb.user.S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);
		RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnActivityUpdate);
		RegisterProtocolEvent<pb.activity.S_PAY_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, OnPayActivityUpdate);

		mStarted = true;

		EnergyCountdownBtn.onClick.AddListener(OnEnergyCountdownClick);
		AvatarBtn.onClick.AddListener(OnAvatarClick);
		LeftTopBtnScroll.onValueChanged.AddListener(OnLeftTopBtnScrollChanged);

		// Adds a ShortCountdown component at runtime to each countdown text; OnUserUpdate later
		// supplies their expiry times.
		mEnergyCountdown = EnergyCountdownText.gameObject.AddComponent<ShortCountdown>();
		mArenaTicketCountdown = ArenaTicketCountdownText.gameObject.AddComponent<ShortCountdown>();

		MiniChat.gameObject.SetActive(true);

		PlayerName.text = (Data.PlayerDataMgr.User.IsGM ? (Data.PlayerDataMgr.User.Name + UIUtility.EncodeColor(255, 0, 255, "[GM]")) : Data.PlayerDataMgr.User.Name);

		Refresh();
		// Clears any pending "play" trigger before setting it, so only the freshly set trigger is
		// pending.
		AnimatorCtrl.ResetTrigger("play");
		AnimatorCtrl.SetTrigger("play");
	}

	protected override void OnEnabled()
	{
		if(true == mStarted)
		{
			Refresh();
			AnimatorCtrl.ResetTrigger("play");
			AnimatorCtrl.SetTrigger("play");
		}
	}

	#endregion

	#region private functions

	private void Refresh()
	{
		// Both countdown texts are shown when either energy or tickets are below their maximum,
		// and hidden only when both are full.
		if(Data.PlayerDataMgr.User.BaseAttr.Energy < Data.PlayerDataMgr.User.BaseAttr.MaxEnergy || Data.PlayerDataMgr.User.BaseAttr.Ticket < Data.PlayerDataMgr.User.BaseAttr.MaxTicket)
		{
			EnergyCountdownText.gameObject.SetActive(true);
			ArenaTicketCountdownText.gameObject.SetActive(true);
		}
		else
		{
			EnergyCountdownText.gameObject.SetActive(false);
			ArenaTicketCountdownText.gameObject.SetActive(false);
		}

		OnUserUpdate(null);
		OnActivityUpdate(null);
		OnPayActivityUpdate(null);
	}

	private void OnUserUpdate(pb.user.S_UPDATE msg)
	{
		garravex.Config config = DbcManager.GetConfig();

		// Below the max level, the bar fills by Exp over the level's exp_need; for example, 450 of
		// 1000 gives 0.45. At the max level the level table is not read, and the bar shows full at
		// 100%.
		if(Data.PlayerDataMgr.User.BaseAttr.Level < config.player_max_level)
		{
			garravex.PlayerLevel playerLevel = DbcManager.GetPlayerLevel(Data.PlayerDataMgr.User.BaseAttr.Level);
			ExpBar.fillAmount = (float)Data.PlayerDataMgr.User.BaseAttr.Exp / (float)playerLevel.exp_need;
			ExpPercent.text = common.Logic.Percent(Data.PlayerDataMgr.User.BaseAttr.Exp, playerLevel.exp_need, "0.#");
		}
		else
		{
			ExpBar.fillAmount = 1.0f;
			ExpPercent.text = "100%";
		}
		PlayerLevel.text = Data.PlayerDataMgr.User.BaseAttr.Level.ToString();

		Energy.text = string.Format("{0}/{1}", Data.PlayerDataMgr.User.BaseAttr.Energy, Data.PlayerDataMgr.User.BaseAttr.MaxEnergy);
		ArenaTicket.text = string.Format("{0}/{1}", Data.PlayerDataMgr.User.BaseAttr.Ticket, Data.PlayerDataMgr.User.BaseAttr.MaxTicket);

		// The expiry is set to 0 once the stat is at or above its maximum and no refill is
		// pending; otherwise it uses the next refill time.
		mEnergyCountdown.ExpiredUtc = (Data.PlayerDataMgr.User.BaseAttr.Energy >= Data.PlayerDataMgr.User.BaseAttr.MaxEnergy) ? 0 : Data.PlayerDataMgr.User.BaseAttr.NextEnergyUtc;
		mArenaTicketCountdown.ExpiredUtc = (Data.PlayerDataMgr.User.BaseAttr.Ticket >= Data.PlayerDataMgr.User.BaseAttr.MaxTicket) ? 0 : Data.PlayerDataMgr.User.BaseAttr.NextTicketUtc;

		// "N0" formats with group separators and no decimals; for example, 1234567 becomes
		// 1,234,567 in a culture that uses commas.
		Gold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
		Diamond.text = Data.PlayerDataMgr.User.BaseAttr.Diamond.ToString("N0");
		DoubleExp.SetActive(0 != Data.PlayerDataMgr.User.DoubleExpExpiredUtc);

		CityCardAvatarUpdate();
	}

	private void OnActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
	{
		ActivityBtn.gameObject.SetActive(Data.PlayerDataMgr.User.GameActivityId2Info.Count > 0);
	}

	private void OnPayActivityUpdate(pb.activity.S_PAY_ACTIVITY_UPDATE msg)
	{
		// Each gift button shows when the player has a pay activity entry of its type. Newbie,
		// rune, demon and light-dark gifts also show for the matching submit type, while the
		// limited gift checks only the monthly limit type.
		UIUtility.SetActive(NewbieGiftBtn.gameObject, Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.newbie)) || Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.newbie_submit)));
		UIUtility.SetActive(LimitedGiftBtn.gameObject, Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.monthly_limit)));
		UIUtility.SetActive(RuneGiftBtn.gameObject, Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.rune)) || Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.rune_submit)));
		UIUtility.SetActive(DemonGiftBtn.gameObject, Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.demon)) || Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.demon_submit)));
		UIUtility.SetActive(LightDarkGiftBtn.gameObject, Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.light_dark)) || Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(DbcManager.GetPayActivityId(PayActivityType.light_dark_submit)));
	}

	private void CityCardAvatarUpdate()
	{
		CardInfo card;
		// The avatar follows the main card only while that card is found in the bag. Otherwise
		// only the background is hidden, and the card image keeps its last sprite.
		if (Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(Data.PlayerDataMgr.User.BaseAttr.MainCardId, out card))
		{
			AvatarBackground.gameObject.SetActive(true);

			garravex.Card cardDBC = DbcManager.GetCard(card.TemplateId);
			// The background sprite name ends in the school's numeric value; for example, school 2
			// gives card_school_bg_2.
			AvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)cardDBC.school);
			AvatarBackground.SetNativeSize();
			CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", cardDBC.image);
			CardAvatar.SetNativeSize();
		}
		else
		{
			AvatarBackground.gameObject.SetActive(false);
		}
	}

	private int LeftTopBtnShowCount()
	{
		int showCount = 0;
		for(int i = 0; i < LeftTopBtnScroll.content.childCount; i ++)
		{
			if(true == LeftTopBtnScroll.content.GetChild(i).gameObject.activeSelf)
			{
				showCount ++;
			}
		}
		return showCount;
	}

	private void OnEnergyCountdownClick()
	{
		// Toggles each countdown text on its own; Refresh sets both the same way, so they normally
		// flip together.
		EnergyCountdownText.gameObject.SetActive(!EnergyCountdownText.gameObject.activeSelf);
		ArenaTicketCountdownText.gameObject.SetActive(!ArenaTicketCountdownText.gameObject.activeSelf);
	}

	private void OnAvatarClick()
	{
		GameUI.Open(PanelId.setting);
	}

	private void OnLeftTopBtnScrollChanged(Vector2 position)
	{
		// The arrow shows while the vertical position is strictly between 0 and 1, when it is past
		// 1, or when it is exactly 1 and more than five buttons are active. At 0 or below it is
		// hidden.
		LeftBottomArrow.SetActive((position.y > 0.0f && position.y < 1.0f) || position.y > 1.0f || (1.0f == position.y && LeftTopBtnShowCount() > 5));
	}

	#endregion
}
