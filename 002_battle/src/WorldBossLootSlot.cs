/*
 * Shows one world boss chest drop in a scroll cell and opens a detail panel when it is tapped.
 * Refresh hides every display part, then shows the parts for the first non-null category in the
 * order Other, Card, Rune, Essence; within Other, gold comes before diamond and diamond before
 * scroll. The item is kept so the click handler can pick the panel, and that handler checks
 * categories in another order: demon card, rune, essence, then other.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;
using commdef;

public class WorldBossLootSlot : ScrollCell 
{
  public Image LootIcon;
  public CardPieceSlot LootCardPiece;
  public CardSlot LootCard;
  public NormalRuneSlot LootRune;
  public Text LootCount;
  public GameObject SoldMark;
  public Button SlotBtn;
  
  /// <summary>
  /// Item from the last Refresh; while it is null a click does nothing.
  /// </summary>
  LootItem mChestItem;

  private void Start()
  {
    // Listener is added once here, so Refresh can run many times without adding more listeners.
    SlotBtn.onClick.AddListener(OnSlotClick);
  }

  public void Refresh(LootItem chestItem)
  {
    mChestItem = chestItem;
    // Every part is hidden first so a reused cell shows nothing left over from its previous item.
    LootIcon.gameObject.SetActive(false);
    LootCardPiece.gameObject.SetActive(false);
    LootCard.gameObject.SetActive(false);
    LootRune.gameObject.SetActive(false);
    LootCount.gameObject.SetActive(false);
    SoldMark.SetActive(false);
    if (chestItem.Other != null)
    {
      if (chestItem.Other.Gold > 0)
      {
        LootIcon.gameObject.SetActive(true);
        LootCount.gameObject.SetActive(true);
        RefreshGameResource(GAME_RESOURCE_TYPE.GR_GOLD, chestItem.Other.Gold);
      }
      else if (chestItem.Other.Diamond > 0)
      {
        LootIcon.gameObject.SetActive(true);
        LootCount.gameObject.SetActive(true);
        RefreshGameResource(GAME_RESOURCE_TYPE.GR_DIAMOND, chestItem.Other.Diamond);
      }
      else if (chestItem.Other.Scroll != null)
      {
        switch (chestItem.Other.Scroll.Type)
        {
          // Ifrit pieces use the card piece slot with their count; every other scroll type shows
          // its summon icon and a count like "x3".
          case SCROLL_TYPE.SCROLL_PIECE_IFRIT:
            {
              LootCardPiece.gameObject.SetActive(true);
              LootCardPiece.Refresh(chestItem.Other.Scroll.Type, 0, true, chestItem.Other.Scroll.Count);
              break;
            }
          default:
            {
              LootIcon.gameObject.SetActive(true);
              LootCount.gameObject.SetActive(true);
              garravex.Summon dbcSummon = DbcManager.GetSummon(chestItem.Other.Scroll.Type);
              LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
              LootIcon.SetNativeSize();
              LootCount.text = "x" + chestItem.Other.Scroll.Count;
              break;
            }
        }
      }
    }
    else if (chestItem.Card != null)
    {
      // Only demon cards are displayed, and they use the demon template id from config rather than
      // data from the item; any other card leaves the slot blank.
      if (chestItem.Card.IsDemonCard)
      {
        LootCard.gameObject.SetActive(true);
        garravex.Config config = DbcManager.GetConfig();
        LootCard.Refresh(config.demon_card_template_id, 0, true, 0, false);
      }
    }
    else if (chestItem.Rune != null)
    {
      LootRune.gameObject.SetActive(true);
      SoldMark.SetActive(chestItem.Rune.Sold);
      LootRune.Refresh(chestItem.Rune.RuneInfo.Data.SlotId, chestItem.Rune.RuneInfo.Data.Type, chestItem.Rune.RuneInfo.Data.Quality, chestItem.Rune.RuneInfo.Data.Star, chestItem.Rune.RuneInfo.Data.Level);
    }
    else if (chestItem.Essence != null)
    {
      LootIcon.gameObject.SetActive(true);
      LootCount.gameObject.SetActive(true);
      garravex.EssenceDesc desc = DbcManager.GetEssenceDesc(chestItem.Essence.Type);
      // Level counts from 1, so level 1 reads name_info[0]; it must be at least 1 and within the
      // list.
      garravex.EssenceDesc.NameInfo nameInfo = desc.name_info[(int)chestItem.Essence.Level - 1];
      LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", nameInfo.icon);
      LootIcon.SetNativeSize();
      LootCount.text = "x" + chestItem.Essence.Count;
    }
  }

  /// <summary>
  /// Shared by gold and diamond: the big icon comes from the resource table and the count is shown
  /// like "x500".
  /// </summary>
  void RefreshGameResource(GAME_RESOURCE_TYPE type, int count)
  {
    garravex.GameResource gameResource = DbcManager.GetGameResource(type);
    LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gameResource.icon_big);
    LootIcon.SetNativeSize();
    LootCount.text = "x" + count;
  }

  private void OnSlotClick()
  {
    if (mChestItem == null)
    {
      return;
    }
    // A non-demon card does not open a card panel and falls through to the later checks.
    if (mChestItem.Card != null && mChestItem.Card.IsDemonCard)
    {
      GameUI.Open(garravex.PanelId.battle_loot_card, mChestItem.Card);
    }
    else if (mChestItem.Rune != null)
    {
      GameUI.Open(garravex.PanelId.battle_loot_rune, mChestItem.Rune);
    }
    else if (mChestItem.Essence != null)
    {
      GameUI.Open(garravex.PanelId.battle_loot_essence, mChestItem.Essence);
    }
    else if (mChestItem.Other != null)
    {
      GameUI.Open(garravex.PanelId.battle_loot_other, mChestItem.Other);
    }
    else
    {
      // Logs an error when no category applies.
      Debugger.LogError("世界BOSS宝箱掉落数据全部无效");
    }
  }
}
