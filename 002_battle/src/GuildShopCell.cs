/*
 * Renders one guild shop entry in a scrolling list, either as ordinary goods from a GuildShop
 * table row or as a guild tech upgrade from a GloryTech row, and opens the matching purchase panel
 * when it is clicked. Each Refresh overload toggles NormalContainer and TechContainer to pick the
 * layout, stores its row for the click handlers, and fills the shared GoodsName and Cost texts.
 * Ordinary goods combine the static row with the player's per-slot buy-limit record, while tech
 * entries combine the row with the player's current tech level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using pb;
using common;

public class GuildShopCell : ScrollCell
{
	public RectTransform Container;
	public Text GoodsName;
	public Text Cost;

	[Space]
	public GameObject NormalContainer;
	public Image RewardIcon;
	public Text RewardCount;
	public CardSlot CardSlot;
	public CardPieceSlot CardPieceSlot;
	public SecretTicketSlot SecretTicketSlot;
	public GameObject LockedMask;
	public Text BuyLimitedText;
	public Text RefreshTime;
    public Text BoughtTimes;
    public Text BoughtText;
    public Button NormalCellBtn;

	[Space]
	public GameObject TechContainer;
	public Image TechIcon;
	public Text CurrentLevel;
    public Text MaxLevelText;
    public Button TechCellBtn;

	/// <summary>
	/// These hold the rows from the last call of each Refresh overload. OnNormalCellClick reads
	/// only mDbcGuildShop and OnTechCellClick reads only mDbcGuildTech, and neither overload clears
	/// the other's field.
	/// </summary>
	private garravex.GuildShop mDbcGuildShop;
	private garravex.GloryTech mDbcGuildTech;

	#region Mono

    private void Start()
    {
        BoughtText.text = DbcManager.GetUIText(garravex.UIText.text_bought);
        MaxLevelText.text = DbcManager.GetUIText(garravex.UIText.text_reached_max_level);

		NormalCellBtn.onClick.AddListener(OnNormalCellClick);
		TechCellBtn.onClick.AddListener(OnTechCellClick);
    }
    #endregion

	/// <summary>
	/// Builds the ordinary-goods layout in two passes. The goods type picks the icon, slot and
	/// name. The buy-limit type then chooses one of three displays: a price with a bought counter,
	/// a price alone, or a locked mask with a refresh countdown.
	/// </summary>
	public void Refresh(garravex.GuildShop dbcGuildShop)
	{
		mDbcGuildShop = dbcGuildShop;

		// Every optional element is hidden first, so nothing shown by an earlier Refresh on this
		// cell stays visible. The switches below turn back on only what the current row needs.
		NormalContainer.SetActive(true);
		TechContainer.SetActive(false);

		RewardIcon.gameObject.SetActive(false);
		RewardCount.gameObject.SetActive(false);
		CardSlot.gameObject.SetActive(false);
		CardPieceSlot.gameObject.SetActive(false);
		SecretTicketSlot.gameObject.SetActive(false);
		LockedMask.SetActive(false);
		BuyLimitedText.gameObject.SetActive(false);
		RefreshTime.gameObject.SetActive(false);
        BoughtText.transform.parent.gameObject.SetActive(false);
        BoughtTimes.gameObject.SetActive(false);
        Cost.transform.parent.gameObject.SetActive(false);

		switch (mDbcGuildShop.goods_type)
		{
			case commdef.GUILD_SHOP_GOODS.GUILDSG_SCROLL:
				garravex.Summon dbcSummon = DbcManager.GetSummon(mDbcGuildShop.scroll_type);
				// This one scroll type is drawn as a card piece slot that receives the count
				// itself. All other scroll types use the plain icon plus an optional count label,
				// and both take their name from the summon entry.
				if (mDbcGuildShop.scroll_type == commdef.SCROLL_TYPE.SCROLL_PIECE_IFRIT)
				{
					CardPieceSlot.gameObject.SetActive(true);
					CardPieceSlot.Refresh(mDbcGuildShop.scroll_type, 0, true, mDbcGuildShop.count);
				}
				else
				{
					RewardIcon.gameObject.SetActive(true);
					RewardIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
					RewardIcon.SetNativeSize();
					// A single item shows no count label; a count of 5 shows "x5".
					if (mDbcGuildShop.count > 1)
					{
						RewardCount.gameObject.SetActive(true);
						RewardCount.text = "x" + mDbcGuildShop.count;
					}
				}
				GoodsName.text = DbcManager.GetGlobalText(dbcSummon.name_lang_id);
				break;

			case commdef.GUILD_SHOP_GOODS.GUILDSG_CARD_RAINBOW_4:
				CardSlot.gameObject.SetActive(true);
				garravex.Config dbcConfig = DbcManager.GetConfig();
				// The card template comes from rainbow_card_template_id in the config table, not
				// from the shop row, so every entry of this goods type shows the same card.
				CardSlot.Refresh(dbcConfig.rainbow_card_template_id, 4, true, 0, false);
				garravex.Card dbcCard = DbcManager.GetCard(dbcConfig.rainbow_card_template_id);
				GoodsName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
				break;

			case commdef.GUILD_SHOP_GOODS.GUILDSG_PREFIX_STONE:
				RewardIcon.gameObject.SetActive(true);
				garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_RUNE_PREFIX_STONE);
				RewardIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon_big);
				RewardIcon.SetNativeSize();
				GoodsName.text = DbcManager.GetGlobalText(dbcGameResource.name_lang_id);
				if (mDbcGuildShop.count > 1)
				{
					RewardCount.gameObject.SetActive(true);
					RewardCount.text = "x" + mDbcGuildShop.count;
				}
				break;

			default:
				break;
		}

        // Only weekly and monthly limits track purchases. Every other limit type falls to the
        // default and shows just the price.
        switch (mDbcGuildShop.buy_limit_type)
        {
            case commdef.BUY_LIMIT_TYPE.BLT_WEEK:
            case commdef.BUY_LIMIT_TYPE.BLT_MONTH:
                BuyLimitedText.gameObject.SetActive(true);
                BuyLimitedText.text = Logic.GetBuyLimitDesc(mDbcGuildShop.buy_limit_type, mDbcGuildShop.buy_limit_count);
                ShopBuyLimitInfo shopBuyLimitInfo;
                // The purchase record is keyed by the row's slot. Example with buy_limit_count 3:
                // BoughtTimes 2 shows "2/3" and the price. BoughtTimes 3 hides the price and shows
                // the locked mask, the bought label and the time left until RefreshUtc.
                if (Data.PlayerDataMgr.User.SlotId2GuildShopBuyLimitInfo.TryGetValue(mDbcGuildShop.slot, out shopBuyLimitInfo))
                {
                    if (shopBuyLimitInfo.BoughtTimes < mDbcGuildShop.buy_limit_count)
                    {
                        BoughtTimes.gameObject.SetActive(true);
                        Cost.transform.parent.gameObject.SetActive(true);
                        BoughtTimes.text = string.Format("{0}/{1}", shopBuyLimitInfo.BoughtTimes, mDbcGuildShop.buy_limit_count);
                        Cost.text = mDbcGuildShop.price.ToString();
                    }
                    else
                    {
                        // A non-positive refresh time is only logged; the countdown is still
                        // formatted from it.
                        if(shopBuyLimitInfo.RefreshUtc <= 0)
                        {
                            Debugger.LogErrorFormat("GloryShopCell，商店刷新时间错误：{0}，slot：{1}", shopBuyLimitInfo.RefreshUtc, mDbcGuildShop.slot);
                        }
                        LockedMask.SetActive(true);
                        RefreshTime.gameObject.SetActive(true);
                        BoughtText.transform.parent.gameObject.SetActive(true);
                        RefreshTime.text = Logic.GetExpiredTime(Data.PlayerDataMgr.GetUtcNow(), shopBuyLimitInfo.RefreshUtc);
                    }
                }
                else
                {
                    // No record for the slot counts as nothing bought yet, so the counter reads
                    // "0/limit".
                    BoughtTimes.gameObject.SetActive(true);
                    Cost.transform.parent.gameObject.SetActive(true);
					BoughtTimes.text = string.Format("{0}/{1}", 0, mDbcGuildShop.buy_limit_count);
                    Cost.text = mDbcGuildShop.price.ToString();
                }
                break;

            default:
                Cost.transform.parent.gameObject.SetActive(true);
                Cost.text = mDbcGuildShop.price.ToString();
                break;
        }
	}

	/// <summary>
	/// Builds the tech layout from the player's level for this tech. Level 0 shows the level-1
	/// price with no level label. A level at or past the table maximum shows the max-level label
	/// and no price. Any level in between shows "Lv.N" with the price of level N+1.
	/// </summary>
	public void Refresh(garravex.GloryTech dbcGuildTech)
	{
		mDbcGuildTech = dbcGuildTech;

		NormalContainer.SetActive(false);
		TechContainer.SetActive(true);

		TechIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", mDbcGuildTech.icon);
		TechIcon.SetNativeSize();
		GoodsName.text = DbcManager.GetGlobalText(mDbcGuildTech.name_lang_id);

		int gloryTechCurLevel;
		// When the tech id has no entry, TryGetValue leaves the level at 0, so an unlearned tech
		// is handled the same as level 0.
		Data.PlayerDataMgr.User.GuildTechId2Level.TryGetValue(mDbcGuildTech.id, out gloryTechCurLevel);
		if (gloryTechCurLevel == 0)
		{
            CurrentLevel.gameObject.SetActive(false);
            MaxLevelText.transform.parent.gameObject.SetActive(false);
            Cost.transform.parent.gameObject.SetActive(true);

			garravex.GuildTechLevel dbcGuildTechLevel = DbcManager.GetGuildTechLevel(mDbcGuildTech.id, gloryTechCurLevel + 1);
			Cost.text = dbcGuildTechLevel.price.ToString();
		}
		else
		{
			CurrentLevel.gameObject.SetActive(true);
			CurrentLevel.text = "Lv." + gloryTechCurLevel;

			int gloryTechMaxLevel = DbcManager.GetGloryTechMaxLevel(mDbcGuildTech.id);
			// Example: with a maximum of 5, level 2 shows the price of level 3, while level 5
			// hides the price.
			if (gloryTechCurLevel >= gloryTechMaxLevel)
			{
                MaxLevelText.transform.parent.gameObject.SetActive(true);
                Cost.transform.parent.gameObject.SetActive(false);
			}
			else
			{
                MaxLevelText.transform.parent.gameObject.SetActive(false);
				Cost.transform.parent.gameObject.SetActive(true);

				garravex.GuildTechLevel dbcGuildTechLevel = DbcManager.GetGuildTechLevel(mDbcGuildTech.id, gloryTechCurLevel + 1);
				Cost.text = dbcGuildTechLevel.price.ToString();
			}
		}
	}

	/// <summary>
	/// Opens the purchase panel for the row's goods type and passes the GuildShop row to it. Goods
	/// types without a case do nothing.
	/// </summary>
	private void OnNormalCellClick()
	{
		switch (mDbcGuildShop.goods_type)
		{
			case commdef.GUILD_SHOP_GOODS.GUILDSG_SCROLL:
				GameUI.Open(garravex.PanelId.guild_shop_buy_scroll, mDbcGuildShop);
				break;

			case commdef.GUILD_SHOP_GOODS.GUILDSG_CARD_RAINBOW_4:
				GameUI.Open(garravex.PanelId.guild_shop_buy_card, mDbcGuildShop);
				break;

			case commdef.GUILD_SHOP_GOODS.GUILDSG_PREFIX_STONE:
				GameUI.Open(garravex.PanelId.guild_shop_buy_rune_prefix_stone, mDbcGuildShop);
				break;

			default:
				break;
		}
	}

	private void OnTechCellClick()
	{
		GameUI.Open(garravex.PanelId.guild_shop_buy_tech, mDbcGuildTech);
	}
}
