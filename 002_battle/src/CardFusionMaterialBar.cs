/*
 * Shows one candidate material card in a scrolling fusion list and decides whether it can be
 * picked. Refresh looks the card id up in the bag and sets the status marks and attributes. It
 * locks the toggle when the card is the main card, sits in a defense lineup, is locked, is below
 * the max level for the target star, has a different star or is not awakened. A bag miss shows a
 * placeholder at the target star, with every attribute at -1 and the toggle locked. OnLocked is
 * wired in Start; it re-reads the bag by the toggle's data and opens one alert naming the first
 * reason the card cannot be used.
 */
using static Data;
using garravex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CardFusionMaterialBar : ScrollCell
{
    public CardSlot CardSlot;
    public GameObject MainCardMark;
    public GameObject DefenseMark;
    public GameObject LockedMark;
    public GameObject MaxLevel;
    public Image CardSchoolIcon;
    public Text CardName;
    public CardStar Star;
    public CardAttr HpAttr;
    public CardAttr AttackAttr;
    public CardAttr DefenseAttr;
    public CardAttr SpeedAttr;
    public UIToggle BarToggle;

    /// <summary>
    /// Star that a usable material must have. Refresh sets it and OnLocked reads it again, so
    /// Refresh must run before any click on a locked toggle.
    /// </summary>
    private int mTargetCardStar;

    void Start()
    {
        BarToggle.onLocked.AddListener(OnLocked);
    }

    public void Refresh(int cardId, int materialCardTemplateId, int targetCardStar)
    {
        mTargetCardStar = targetCardStar;
        // The toggle carries the bag card id, which OnLocked casts back to int.
        BarToggle.data = cardId;

        var cardData = DbcManager.GetCard(materialCardTemplateId);

        CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)(cardData.school));
        CardName.text = DbcManager.GetGlobalText(cardData.name_lang_id);
        // The max level comes from the target star, not the card's own star, so a card of the
        // wrong star is measured against the target's cap.
        var cardMaxLevel = DbcManager.GetCardMaxLevel(mTargetCardStar);

        CardInfo cardInfo;
        if (PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(cardId, out cardInfo))
        {
            // Collects the main-card, defense, locked and under-level reasons; the star and
            // awakening checks are added when the lock is set at the end.
            bool unOptional = false;

            // The main-card check comes first, so a main card that is also in a defense lineup
            // shows only the main mark.
            if (PlayerDataMgr.User.BaseAttr.MainCardId == cardInfo.Id) {
                MainCardMark.SetActive(true);
                DefenseMark.SetActive(false);
                unOptional = true;
            } else {
                if (common.Logic.IsCardInArenaDefense(cardInfo.Id) || common.Logic.IsCardInGuildDefense(cardInfo.Id))
                {
                    MainCardMark.SetActive(false);
                    DefenseMark.SetActive(true);
                    unOptional = true;
                }
                else
                {
                    MainCardMark.SetActive(false);
                    DefenseMark.SetActive(false);
                }
            }

            if (cardInfo.Locked) {
                LockedMark.SetActive(true);
                unOptional = true;
            } else {
                LockedMark.SetActive(false);
            }

            // Below the cap the max-level mark is hidden and the card is excluded; at or above the
            // cap the mark shows.
            if (cardInfo.Level < cardMaxLevel.max_level) {
                MaxLevel.SetActive(false);
                unOptional = true;
            } else {
                MaxLevel.SetActive(true);
            }

            CardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, cardInfo.Awakened, cardInfo.Level, false);
            Star.Refresh(cardInfo.Star, cardInfo.Awakened);

            // Each attribute shown is base plus extra; for example, base Hp 1000 and extra Hp 250
            // show 1250.
            HpAttr.Refresh(commdef.ATTR_TYPE.HP_FIXED, cardInfo.BaseAttr.Hp + cardInfo.ExtraAttr.Hp);
            AttackAttr.Refresh(commdef.ATTR_TYPE.ATTACK_FIXED, cardInfo.BaseAttr.Attack + cardInfo.ExtraAttr.Attack);
            DefenseAttr.Refresh(commdef.ATTR_TYPE.DEFENSE_FIXED, cardInfo.BaseAttr.Defense + cardInfo.ExtraAttr.Defense);
            SpeedAttr.Refresh(commdef.ATTR_TYPE.SPEED_FIXED, cardInfo.BaseAttr.Speed + cardInfo.ExtraAttr.Speed);

            // Example: with target star 5, an awakened, unlocked star-5 card at max level and in
            // no lineup leaves the toggle unlocked; the same card unawakened is locked.
            BarToggle.isLocked = unOptional || cardInfo.Star != mTargetCardStar || !cardInfo.Awakened;
        }
        else
        {
            MainCardMark.SetActive(false);
            DefenseMark.SetActive(false);
            LockedMark.SetActive(false);
            MaxLevel.SetActive(false);
            // Without a bag card, the slot previews the template as a material would need to be:
            // target star, awakened, at that star's max level.
            CardSlot.Refresh(materialCardTemplateId, mTargetCardStar, true, cardMaxLevel.max_level, false);
            Star.Refresh(mTargetCardStar, true);

            // Every attribute gets -1 when no bag card backs the bar.
            HpAttr.Refresh(commdef.ATTR_TYPE.HP_FIXED, -1);
            AttackAttr.Refresh(commdef.ATTR_TYPE.ATTACK_FIXED, -1);
            DefenseAttr.Refresh(commdef.ATTR_TYPE.DEFENSE_FIXED, -1);
            SpeedAttr.Refresh(commdef.ATTR_TYPE.SPEED_FIXED, -1);

            BarToggle.isLocked = true;
        }
    }

    /// <summary>
    /// The checks run in a fixed order and only the first match opens an alert: main card, defense
    /// lineup, locked, star or awakening, then level. If none matches, nothing opens.
    /// </summary>
    void OnLocked(object data)
    {
        int cardId = (int)data;

        CardInfo cardInfo;
        if (PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(cardId, out cardInfo))
        {
            if (PlayerDataMgr.User.BaseAttr.MainCardId == cardInfo.Id)
            {
                GameUI.Open(PanelId.alert, new object[] { DbcManager.GetUIText(UIText.alert_main_card_cannot_been_material) });
            }
            else if (common.Logic.IsCardInArenaDefense(cardInfo.Id) || common.Logic.IsCardInGuildDefense(cardInfo.Id))
            {
                GameUI.Open(PanelId.alert, new object[] { DbcManager.GetUIText(UIText.alert_defense_card_cannot_been_material) });
            }
            else if (cardInfo.Locked)
            {
                GameUI.Open(PanelId.alert, new object[] { DbcManager.GetUIText(UIText.alert_locked_card_cannot_been_material) });
            }
            else if (cardInfo.Star != mTargetCardStar || !cardInfo.Awakened)
            {
                // This alert text is a format string and is given the target star.
                GameUI.Open(PanelId.alert, new object[] { string.Format(DbcManager.GetUIText(UIText.alert_card_fusion_material_star_error), mTargetCardStar) });
            }
            else
            {
                var cardMaxLevel = DbcManager.GetCardMaxLevel(mTargetCardStar);
                if (cardInfo.Level < cardMaxLevel.max_level)
                {
                    GameUI.Open(PanelId.alert, new object[] { DbcManager.GetUIText(UIText.alert_fusion_material_must_be_max_level) });
                }
            }
        }
        else
        {
            // The card id is not in the bag, so the generic no-material alert shows.
            GameUI.Open(PanelId.alert, new object[] { DbcManager.GetUIText(UIText.alert_no_fusion_material) });
        }
    }
}
