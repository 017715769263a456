/*
 * Draws one card cell in the upgrade bag list. The CardInfo is stored on the toggle's data and
 * read back by every later call. Refresh(CardInfo) binds a card and draws its fixed badges.
 * Refresh(bool...) then redraws the selection state. Cards that are the main card, in an arena or
 * guild defense, or locked are shown as locked toggles. A long press opens the card detail, and
 * tapping a locked toggle explains why the card can't be picked.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 卡牌背包栏位
/// </summary>
public class CardUpBagSlot : ScrollCell
{
    public CardSlot CardSlot;
	public GameObject MainCardMark;
	public GameObject DefenseMark;
	public GameObject FusionMark;
	public GameObject LockedMark;
	public GameObject CardUpMark;
	public GameObject MaterialMark;
	public Button MaterialFullBtn;
	public UIToggle SlotToggle;
	private int mSlotId;
	public int SlotId
	{
		get { return mSlotId; }
		set { mSlotId = value; }
	}
	/// <summary>
	/// Reads the bound card back from the toggle; null when the cell is empty.
	/// </summary>
	public CardInfo CardInfo
	{
		get { return SlotToggle.data as CardInfo; }
	}

	void Start()
	{
		// Long-press handlers go on all three toggle buttons so the detail view opens in the
		// checked, unchecked and locked states alike.
		SlotToggle.checkBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
		SlotToggle.uncheckBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
		SlotToggle.lockedBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
		SlotToggle.onLocked.AddListener(OnLocked);
	}

    /// <summary>
    /// 是否是合成材料
    /// </summary>
    private bool IsFusionMaterial(int cardTemplateId)
    {
        // Scans every fusion recipe and each of its material ids, returning on the first match, so
        // the cost grows with the size of the fusion table.
        for (int i = 0; i < DbcManager.CardFusion.Count; i++)
        {
            for (int j = 0; j < DbcManager.CardFusion[i].material_card_template_id.Length; j++)
            {
                if (DbcManager.CardFusion[i].material_card_template_id[j] == cardTemplateId)
                {
                    return true;
                }
            }
        }
        return false;
    }

	public void Refresh(CardInfo cardInfo)
	{
		// The card is stored before the null check, so an empty cell also clears the stale data
		// that the other methods read.
		SlotToggle.data = cardInfo;
		if (cardInfo == null)
		{
            CardSlot.gameObject.SetActive(false);
			CardUpMark.SetActive(false);
			MaterialMark.SetActive(false);
			MaterialFullBtn.gameObject.SetActive(false);
			SlotToggle.gameObject.SetActive(false);
		}
		else
		{
            CardSlot.gameObject.SetActive(true);
			FusionMark.SetActive(IsFusionMaterial(cardInfo.TemplateId));
			SlotToggle.gameObject.SetActive(true);
			garravex.CardMaxLevel cardInfo2 = DbcManager.GetCardMaxLevel(cardInfo.Star);	//这张卡的最大等级数据
            // The last argument marks the card as being at max level, i.e. its level is at or
            // above the max level for its star count.
            CardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, cardInfo.Awakened, cardInfo.Level, cardInfo.Level >= cardInfo2.max_level);
			// The main-card badge takes priority: a main card that is also on defense shows only
			// the main badge.
			if (cardInfo.Id == PlayerDataMgr.User.BaseAttr.MainCardId)
			{
				MainCardMark.SetActive(true);//标记为主卡牌
				DefenseMark.SetActive(false);
			}
			else if (common.Logic.IsCardInArenaDefense(cardInfo.Id) || common.Logic.IsCardInGuildDefense(cardInfo.Id))
			{
				MainCardMark.SetActive(false);
				DefenseMark.SetActive(true);//标记为防守卡牌
			}
			else
			{
				MainCardMark.SetActive(false);
				DefenseMark.SetActive(false);
			}
		}
	}
	public void Refresh(bool isCleared, bool isUpCard = false, bool isMaterial = false, bool isMaterialFull = false)
	{
		CardInfo cardInfo = SlotToggle.data as CardInfo;
		// An unbound cell ignores state updates.
		if (cardInfo == null)
			return;
		if (isCleared)
		{
			// The cleared state resets the toggle, unlocks it and hides every selection badge.
			SlotToggle.isOn = false;
			SlotToggle.isLocked = false;
			LockedMark.SetActive(false);
			CardUpMark.SetActive(false);
			MaterialMark.SetActive(false);
			MaterialFullBtn.gameObject.SetActive(false);
			SlotToggle.gameObject.SetActive(true);
		}
		else
		{
			if (isUpCard)//将要被强化的卡牌
			{
				SlotToggle.isOn = true;
				SlotToggle.isLocked = false;
				LockedMark.SetActive(false);
				CardUpMark.SetActive(true);
				MaterialMark.SetActive(false);
				MaterialFullBtn.gameObject.SetActive(false);
				SlotToggle.gameObject.SetActive(true);
			}
			else if (isMaterial)//被选中到经验池的卡牌
			{
				SlotToggle.isOn = true;
				SlotToggle.isLocked = false;
				LockedMark.SetActive(false);
				CardUpMark.SetActive(false);
				MaterialMark.SetActive(true);
				MaterialFullBtn.gameObject.SetActive(false);
				SlotToggle.gameObject.SetActive(true);
			}
			else//没被选中的卡
			{
				SlotToggle.isOn = false;
				CardUpMark.SetActive(false);
				MaterialMark.SetActive(false);
				// Protected cards are locked whatever the pool state is, but the lock badge shows
				// only for the card's own Locked flag, not for main or defense cards.
				if (PlayerDataMgr.User.BaseAttr.MainCardId == cardInfo.Id || common.Logic.IsCardInArenaDefense(cardInfo.Id) || common.Logic.IsCardInGuildDefense(cardInfo.Id) || cardInfo.Locked)
				{
					SlotToggle.isLocked = true;
					LockedMark.SetActive(cardInfo.Locked);
					MaterialFullBtn.gameObject.SetActive(false);
					SlotToggle.gameObject.SetActive(true);
				}
				else if (isMaterialFull)
				{
					SlotToggle.isLocked = false;
					LockedMark.SetActive(false);
					// When the material pool is full, unselected free cards swap their toggle for
					// the full button, so they can't be added.
					MaterialFullBtn.gameObject.SetActive(true);
					SlotToggle.gameObject.SetActive(false);
				}
				else
				{
					SlotToggle.isLocked = false;
					LockedMark.SetActive(false);
					MaterialFullBtn.gameObject.SetActive(false);
					SlotToggle.gameObject.SetActive(true);
				}
			}
		}
	}

	void OnLongPress()
	{
		CardInfo cardInfo = SlotToggle.data as CardInfo;
		if (cardInfo == null)
		{
			return;
		}
        if (IsFusionMaterial(CardInfo.TemplateId))
        {
            // Fusion materials open the detail panel with an extra true argument; other cards use
            // the shorter call.
            GameUI.Open(garravex.PanelId.card_detail, PlayerDataMgr.User.Name, PlayerDataMgr.User.BaseAttr.Level, CardInfo, true);
        }
        else
        {
            GameUI.Open(garravex.PanelId.card_detail, PlayerDataMgr.User.Name, PlayerDataMgr.User.BaseAttr.Level, CardInfo);
        }
	}

	void OnLocked(object data)
	{
		CardInfo cardInfo = SlotToggle.data as CardInfo;
		if (cardInfo == null)
		{
			return;
		}
		// The checks run in the same order as the lock conditions in Refresh, so the first reason
		// that applies is the one shown.
		if (PlayerDataMgr.User.BaseAttr.MainCardId == cardInfo.Id)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_main_card_cannot_been_material));
			return;
		}
		if (common.Logic.IsCardInArenaDefense(cardInfo.Id) || common.Logic.IsCardInGuildDefense(cardInfo.Id))
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_defense_card_cannot_been_material));
			return;
		}
		if (cardInfo.Locked)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_locked_card_cannot_been_material));
			return;
		}
	}
}
