/*
 * Renders one magic shop slot in a scrolling list and reacts to its buy and unlock buttons. The
 * static MagicShop table row supplies the slot id and the unlock cost. The player's per-slot cell
 * info, looked up by that slot, supplies the state and, when buyable, the goods. Refresh draws one
 * of three layouts (sold out, buyable, locked), and for locked slots CanUnlock ensures only the
 * first locked slot in table order offers the unlock button. The click handlers read the slot info
 * again at click time and open panels keyed by the slot or the table row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using pb;
using common;

public class MagicShopCell : ScrollCell
{
	public GameObject RewardContainer;
	public Image RewardIcon;
	public Text RewardCount;
	public NormalRuneSlot NormalRuneSlot;
    public CardSlot CardSlot;

	public Text GoodsName;

	public GameObject SoldOutMark;
	public Text SoldOutText;

	public GameObject CostContainer;
	public Image CostIcon;
	public Text Cost;

	public Button BuyBtn;
	public Button UnlockBtn;
    public Button LockedBtn;

	/// <summary>
	/// Set by Refresh. Both click handlers read it, so Refresh must run before any click.
	/// </summary>
	private garravex.MagicShop mDbcMagicShop;

	#region Mono

    private void Start()
    {
        SoldOutText.text = DbcManager.GetUIText(garravex.UIText.text_sold_out);

        BuyBtn.onClick.AddListener(OnBuyClick);
        UnlockBtn.onClick.AddListener(OnUnlockClick);
    }
    #endregion

	/// <summary>
	/// Walks the MagicShop table in order and stops at the first slot whose player state is LOCKED,
	/// returning whether that slot is slotId; it returns false when no slot is locked. Example:
	/// with slots 1 and 2 unlocked and slots 3 and 4 locked, CanUnlock(3) is true and CanUnlock(4)
	/// is false, so slots unlock one at a time in table order.
	/// </summary>
	private bool CanUnlock(int slotId)
	{
		for (int i = 0; i < DbcManager.MagicShop.Count; i++)
		{
			MagicShopCellInfo magicShopCellInfo;
			Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.TryGetValue(DbcManager.MagicShop[i].slot, out magicShopCellInfo);
			if (magicShopCellInfo.State == commdef.MAGIC_SHOP_STATE.LOCKED)
			{
				return slotId == DbcManager.MagicShop[i].slot;
			}
		}
		return false;
	}

	public void Refresh(garravex.MagicShop dbcMagicShop)
	{
		this.mDbcMagicShop = dbcMagicShop;

		MagicShopCellInfo magicShopCellInfo;
		// Without player info for the slot, the cell keeps exactly what the previous Refresh drew,
		// after an error is logged.
		if (!Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.TryGetValue(this.mDbcMagicShop.slot, out magicShopCellInfo))
		{
			Debugger.LogError("魔法商店格子数据不存在，Slot：" + this.mDbcMagicShop.slot);
			return;
		}

		// Each state sets the visibility of its containers and buttons before filling content. A
		// state other than these three changes nothing.
		switch (magicShopCellInfo.State)
		{
			case commdef.MAGIC_SHOP_STATE.SOLD_OUT:
				this.RewardContainer.SetActive(false);
				this.GoodsName.gameObject.SetActive(false);

				this.SoldOutMark.SetActive(true);
				this.SoldOutText.gameObject.SetActive(true);

				this.CostContainer.SetActive(false);

				this.BuyBtn.gameObject.SetActive(false);
				this.UnlockBtn.gameObject.SetActive(false);
                this.LockedBtn.gameObject.SetActive(false);
				break;

			case commdef.MAGIC_SHOP_STATE.BUYABLE:
				this.RewardContainer.SetActive(true);

                this.SoldOutMark.SetActive(false);
				this.SoldOutText.gameObject.SetActive(false);

				this.CostContainer.SetActive(true);

				this.BuyBtn.gameObject.SetActive(true);
				this.UnlockBtn.gameObject.SetActive(false);
				this.LockedBtn.gameObject.SetActive(false);

				// Buyable goods are shown with the gold icon whatever their type; the price comes
				// from the goods, not from the table row.
				garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_GOLD);
				CostIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);

                // Missing goods only hide the price text and log an error; the goods-type branches
                // below are skipped.
                if (magicShopCellInfo.Goods == null)
                {
                    Cost.gameObject.SetActive(false);
                    Debugger.LogErrorFormat("MagicShopCell，商品不存在，State：{0}，slot：{1}", magicShopCellInfo.State, mDbcMagicShop.slot);
                }
                else
                {
                    Cost.gameObject.SetActive(true);
                    Cost.text = magicShopCellInfo.Goods.Price.ToString();
                    // Each goods type shows exactly one of the icon, rune slot and card slot and
                    // hides the other two. This keeps a slot that changes goods type from showing
                    // a stale visual.
                    switch (magicShopCellInfo.Goods.Type)
                    {
                        case commdef.MAGIC_SHOP_GOODS.MSG_SCROLL:
                            this.RewardIcon.gameObject.SetActive(true);
                            this.NormalRuneSlot.gameObject.SetActive(false);
                            this.CardSlot.gameObject.SetActive(false);
                            // A scroll stack of 1 shows no count label; 3 shows "x3".
                            if (magicShopCellInfo.Goods.Scroll.Count > 1)
                            {
                                this.RewardCount.gameObject.SetActive(true);
                                this.RewardCount.text = "x" + magicShopCellInfo.Goods.Scroll.Count;
                            }
                            else
                            {
                                this.RewardCount.gameObject.SetActive(false);
                            }

                            garravex.Summon dbcSummon = DbcManager.GetSummon(magicShopCellInfo.Goods.Scroll.Type);
                            this.RewardIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
                            this.GoodsName.gameObject.SetActive(true);
                            this.GoodsName.text = DbcManager.GetGlobalText(dbcSummon.name_lang_id);
                            break;

                        case commdef.MAGIC_SHOP_GOODS.MSG_RUNE:
                            this.RewardIcon.gameObject.SetActive(false);
                            this.NormalRuneSlot.gameObject.SetActive(true);
                            this.CardSlot.gameObject.SetActive(false);
                            this.RewardCount.gameObject.SetActive(false);
                            // A rune entry without rune data keeps the rune slot visible but hides
                            // the name and logs an error.
                            if (magicShopCellInfo.Goods.Rune == null)
                            {
                                this.GoodsName.gameObject.SetActive(false);
                                Debugger.LogErrorFormat("MagicShopCell，商品符文不存在，State：{0}，slot：{1}", magicShopCellInfo.State, mDbcMagicShop.slot);
                            }
                            else
                            {
                                this.NormalRuneSlot.Refresh(magicShopCellInfo.Goods.Rune.SlotId, magicShopCellInfo.Goods.Rune.Type, magicShopCellInfo.Goods.Rune.Quality, magicShopCellInfo.Goods.Rune.Star, magicShopCellInfo.Goods.Rune.Level);
                                garravex.Rune dbcRune = DbcManager.GetRune(magicShopCellInfo.Goods.Rune.Type);
                                this.GoodsName.gameObject.SetActive(true);
                                this.GoodsName.text = DbcManager.GetGlobalText(dbcRune.long_name_lang_id);
                            }
                            break;

                        case commdef.MAGIC_SHOP_GOODS.MSG_CARD:
                            this.RewardIcon.gameObject.SetActive(false);
                            this.NormalRuneSlot.gameObject.SetActive(false);
                            this.CardSlot.gameObject.SetActive(true);
                            this.RewardCount.gameObject.SetActive(false);
                            // A card template id of 0 is treated as no card. Otherwise the card
                            // slot is drawn with the template's born_star, and the name comes from
                            // the card table.
                            if (magicShopCellInfo.Goods.CardTemplateId == 0)
                            {
                                this.GoodsName.gameObject.SetActive(false);
                                Debugger.LogErrorFormat("MagicShopCell，商品卡牌不存在，State：{0}，slot：{1}", magicShopCellInfo.State, mDbcMagicShop.slot);
                            }
                            else
                            {
                                garravex.Card dbcCard = DbcManager.GetCard(magicShopCellInfo.Goods.CardTemplateId);
                                this.CardSlot.Refresh(magicShopCellInfo.Goods.CardTemplateId, dbcCard.born_star, false, 0);
                                this.GoodsName.gameObject.SetActive(true);
                                this.GoodsName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
                            }
                            break;

                        default:
                            this.RewardIcon.gameObject.SetActive(false);
                            this.NormalRuneSlot.gameObject.SetActive(false);
                            this.CardSlot.gameObject.SetActive(false);
                            this.GoodsName.gameObject.SetActive(false);
                            this.RewardCount.gameObject.SetActive(false);
                            Debugger.LogErrorFormat("MagicShopCell，商品类型未处理：{0}，slot：{1}", magicShopCellInfo.Goods.Type, mDbcMagicShop.slot);
                            break;
                    }
                }
                break;

            // A locked slot shows its unlock cost from the table row instead of goods. Buy is
            // hidden, and exactly one of Unlock or Locked is shown, depending on whether CanUnlock
            // allows this slot next.
            case commdef.MAGIC_SHOP_STATE.LOCKED:
				this.RewardContainer.SetActive(false);
				this.SoldOutMark.SetActive(false);
				this.SoldOutText.gameObject.SetActive(false);

				this.CostContainer.SetActive(true);

				this.BuyBtn.gameObject.SetActive(false);
				if (CanUnlock(mDbcMagicShop.slot))
				{
					this.UnlockBtn.gameObject.SetActive(true);
                    this.LockedBtn.gameObject.SetActive(false);
				}
				else
				{
					this.UnlockBtn.gameObject.SetActive(false);
                    this.LockedBtn.gameObject.SetActive(true);
				}

                this.Cost.gameObject.SetActive(true);
				Cost.text = mDbcMagicShop.unlock_cost.ToString();
				// Only the gold and diamond cost types set the icon. Any other type keeps the icon
				// from the cell's previous drawing.
				switch (mDbcMagicShop.unlock_cost_type)
				{
					case commdef.MAGIC_SHOP_UNLOCK_COST.BY_GOLD:
						dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_GOLD);
						CostIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
						break;

					case commdef.MAGIC_SHOP_UNLOCK_COST.BY_DIAMOND:
						dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_DIAMOND);
						CostIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Reads the slot's info again at click time and checks that the goods payload for its type
	/// exists. Only then does it open the buy panel, which receives just the slot id. Goods types
	/// without a case open nothing.
	/// </summary>
	private void OnBuyClick()
	{
		MagicShopCellInfo magicShopCellInfo;
		if (!Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.TryGetValue(this.mDbcMagicShop.slot, out magicShopCellInfo))
		{
			Debugger.LogError("MagicShopCell，商品不存在，slot：" + this.mDbcMagicShop.slot);
			return;
		}

        if (magicShopCellInfo.Goods == null)
        {
            Debugger.LogErrorFormat("MagicShopCell，商品数据不存在，State：{0}，slot：{1}", magicShopCellInfo.State, mDbcMagicShop.slot);
            return;
        }

		switch (magicShopCellInfo.Goods.Type)
		{
			case commdef.MAGIC_SHOP_GOODS.MSG_CARD:
				if (magicShopCellInfo.Goods.CardTemplateId == 0)
				{
					Debugger.LogError("魔法商店卡牌模板Id为0");
					return;
				}
                GameUI.Open(garravex.PanelId.magic_shop_buy_card, mDbcMagicShop.slot);
				break;

			case commdef.MAGIC_SHOP_GOODS.MSG_RUNE:
				if (magicShopCellInfo.Goods.Rune == null)
				{
					Debugger.LogError("魔法商店符文不存在");
					return;
				}
                GameUI.Open(garravex.PanelId.magic_shop_buy_rune, mDbcMagicShop.slot);
				break;

			case commdef.MAGIC_SHOP_GOODS.MSG_SCROLL:
				if (magicShopCellInfo.Goods.Scroll == null)
				{
					Debugger.LogError("魔法商店卷轴不存在");
					return;
				}
				GameUI.Open(garravex.PanelId.magic_shop_buy_scroll, mDbcMagicShop.slot);
                break;
		}
	}

	private void OnUnlockClick()
	{
		// Unlike the buy panels, the unlock confirmation receives the whole MagicShop row.
		GameUI.Open(garravex.PanelId.magic_shop_unlock_confirm, this.mDbcMagicShop);
	}
}
