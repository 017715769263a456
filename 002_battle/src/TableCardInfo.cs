/*
 * A card detail panel that fills its name, school icon, stars, experience bar, level, energy cost
 * and nine attribute rows from the CardInfo in the sheet data. It also lets the player set the
 * card as main card or toggle its lock by sending requests to the server. OnStart registers the
 * two server replies and the button listeners, and both showing the table and changing its data
 * run CardUpdate. The two reply handlers re-read the sheet data and player state to swap the
 * paired buttons. A separate plain data class for rune prefixes sits at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableCardInfo : PanelTable {
    public GameObject CardNameContainer; // 卡牌名字容器，平铺模式显示
    public Image CardSchoolIcon;
    public Text CardName;
    /// <summary>
    /// Each star Image's parent object is what gets shown or hidden, and the array length caps how
    /// many stars can be drawn.
    /// </summary>
    public Image[] StarList; 

    [Space]
    public Image ExpBar;
    public Text Exp; // eg: 100/2000
    public Text ExpPercent;

    [Space]
    public Text LevelName; // eg: 等级:
    public Text CardLevel;
    public Text CardMaxLevel; // eg: 120

    [Space]
    public GameObject EnergyContainer; // 炁容器
    public Text BattleCost;
    public Digital EnergyDigital;

	[Space]
    public CardAttr HpAttr;
    public CardAttr AttackAttr;
    public CardAttr DefenseAttr;
    public CardAttr SpeedAttr;

    [Space]
    public CardAttr CritRateAttr;
    public CardAttr CritDmgAttr;
    public CardAttr ResistanceAttr;
    public CardAttr AccuracyAttr;
    public CardAttr MagicFindAttr;

    [Space]
    public Button MainCardSetBtn; // 设为主卡
    public Button MainCardSettedBtn; // 已是主卡
    public Button CardLockBtn; // 卡牌加锁
    public Button CardUnlockBtn; // 卡牌解锁

    protected override void OnStart() {
        // Both replies are registered once here, so the button pairs refresh when the server
        // answers, not when the player clicks.
        RegisterProtocolEvent<pb.user.S_SET_MAIN_CARD>(pb.OPCODE.USER_S_SET_MAIN_CARD, OnSetMainCard);
        RegisterProtocolEvent<pb.card.S_SET_LOCK>(pb.OPCODE.CARD_S_SET_LOCK, OnLockCard);

        // The cost label does not depend on the card, so it is set once rather than on every
        // refresh.
        BattleCost.text = DbcManager.GetUIText(garravex.UIText.text_battle_cost);

        MainCardSetBtn.onClick.AddListener(OnMainCardSetClick);
        CardLockBtn.onClick.AddListener(OnCardLockClick);
        // Lock and unlock share one handler; the request carries only the card id and no wanted
        // lock state.
        CardUnlockBtn.onClick.AddListener(OnCardLockClick);
    }

    protected override void OnTableShow() {
        // Showing reuses the data-change refresh, so a reopened panel redraws from the current
        // sheet data.
        OnTableDataChanged();
    }

    protected override void OnTableDataChanged() {
        // Null data or data that is not a CardInfo leaves the panel as it was.
        CardInfo cardInfo = m_Sheet.data as CardInfo;
        if (cardInfo != null) {
            CardUpdate(cardInfo);
        }
    }

    private void OnSetMainCard(pb.user.S_SET_MAIN_CARD msg) {
        // Only OK touches the buttons; known errors open an alert, and any other code also logs
        // the value.
        switch (msg.error_code) {
            case pb.user.S_SET_MAIN_CARD.ERROR_CODE.OK:
                CardInfo cardInfo = m_Sheet.data as CardInfo;
                if (cardInfo != null) {
                    // The check uses the player's current main card id rather than assuming this
                    // card was the one set.
                    if (Data.PlayerDataMgr.User.BaseAttr.MainCardId == cardInfo.Id) {
                        MainCardSetBtn.gameObject.SetActive(false);
                        MainCardSettedBtn.gameObject.SetActive(true);
                    } else {
                        MainCardSetBtn.gameObject.SetActive(true);
                        MainCardSettedBtn.gameObject.SetActive(false);
                    }
                }
                break;
            case pb.user.S_SET_MAIN_CARD.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_not_exsit));
                break;
            case pb.user.S_SET_MAIN_CARD.ERROR_CODE.MATERIAL_CARD:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_cannot_set_material_card_as_main_card));
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("设置主英灵失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void OnLockCard(pb.card.S_SET_LOCK msg) {
        // The message itself is not inspected; the buttons follow the Locked flag of the sheet
        // data.
        CardInfo cardInfo = m_Sheet.data as CardInfo;
        if (cardInfo == null) {
            return;
        }

        if (cardInfo.Locked) {
            CardLockBtn.gameObject.SetActive(false);
            CardUnlockBtn.gameObject.SetActive(true);
        } else {
            CardLockBtn.gameObject.SetActive(true);
            CardUnlockBtn.gameObject.SetActive(false);
        }
    }

    private void CardUpdate(CardInfo cardInfo) {

        // Each button pair keeps exactly one member active, based on the current main card id and
        // lock flag.
        if (cardInfo.Id == Data.PlayerDataMgr.User.BaseAttr.MainCardId) {
            MainCardSetBtn.gameObject.SetActive(false);
            MainCardSettedBtn.gameObject.SetActive(true);
        } else {
            MainCardSetBtn.gameObject.SetActive(true);
            MainCardSettedBtn.gameObject.SetActive(false);
        }

        if (cardInfo.Locked) {
            CardLockBtn.gameObject.SetActive(false);
            CardUnlockBtn.gameObject.SetActive(true);
        } else {
            CardLockBtn.gameObject.SetActive(true);
            CardUnlockBtn.gameObject.SetActive(false);
        }

        CardView cardView = GamePrefs.GetCardView();
        // View modes other than tile and list leave the name container as it was.
        switch (cardView) {
            case CardView.tile:
                CardNameContainer.SetActive(true);
                break;
            case CardView.list:
                CardNameContainer.SetActive(false);
                break;
        }

        garravex.Card dbcCard = DbcManager.GetCard(cardInfo.TemplateId);
        // The sprite name is built from the school enum's integer value, so a school value of 3
        // loads "card_school_icon_3".
        CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)dbcCard.school);
        CardName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);

        SetStar(cardInfo.Star, cardInfo.Awakened);
        
        // The level cap is looked up by the current star count, so it changes when the star
        // changes.
        garravex.CardMaxLevel dbcCardMaxLevel = DbcManager.GetCardMaxLevel(cardInfo.Star);
        // At or above the cap, the bar is full, the numeric text is hidden and the percent is
        // fixed at 100%.
        if (cardInfo.Level >= dbcCardMaxLevel.max_level) {
            ExpBar.fillAmount = 1f;
            Exp.gameObject.SetActive(false);
            ExpPercent.text = "100%";
        } else {
            int expToParent = DbcManager.GetCardLevelUp(cardInfo.Star, cardInfo.Level);
            // For example, Exp 500 with expToParent 2000 gives a fill of 0.25, the text
            // "500/2000", and a percent formatted with "0.#".
            ExpBar.fillAmount = (float)cardInfo.Exp / (float)expToParent;
            Exp.gameObject.SetActive(true);
            Exp.text = string.Format("{0}/{1}", cardInfo.Exp, expToParent);
            ExpPercent.text = common.Logic.Percent(cardInfo.Exp, expToParent, "0.#");
        }

        LevelName.text = DbcManager.GetUIText(garravex.UIText.text_level);
        CardLevel.text = cardInfo.Level.ToString();
        CardMaxLevel.text = dbcCardMaxLevel.max_level.ToString();

        // Rainbow and demon cards hide the energy cost; other cards take it from born_star, not
        // from the current star.
        if (common.Logic.IsRainbowOrDemonCard(cardInfo.TemplateId)) {
            EnergyContainer.SetActive(false);
        } else {
            EnergyContainer.SetActive(true);
            int battleCost = DbcManager.GetCardEnergy(dbcCard.born_star);
            EnergyDigital.Refresh("Prefab/Icon/Common", "card_level_digital", battleCost);
        }

        // Fixed attributes pass base and extra values separately, while the percentage rows below
        // pass their sum and 0.
        HpAttr.Refresh(commdef.ATTR_TYPE.HP_FIXED, cardInfo.BaseAttr.Hp, cardInfo.ExtraAttr.Hp);
        AttackAttr.Refresh(commdef.ATTR_TYPE.ATTACK_FIXED, cardInfo.BaseAttr.Attack, cardInfo.ExtraAttr.Attack);
        DefenseAttr.Refresh(commdef.ATTR_TYPE.DEFENSE_FIXED, cardInfo.BaseAttr.Defense, cardInfo.ExtraAttr.Defense);
        SpeedAttr.Refresh(commdef.ATTR_TYPE.SPEED_FIXED, cardInfo.BaseAttr.Speed, cardInfo.ExtraAttr.Speed);
        CritRateAttr.Refresh(commdef.ATTR_TYPE.CRIT_RATE_PERCENT, cardInfo.BaseAttr.CritRate + cardInfo.ExtraAttr.CritRate, 0);
        CritDmgAttr.Refresh(commdef.ATTR_TYPE.CRIT_DAMAGE_PERCENT, cardInfo.BaseAttr.CritDamage + cardInfo.ExtraAttr.CritDamage, 0);
        ResistanceAttr.Refresh(commdef.ATTR_TYPE.RESISTANCE_PERCENT, cardInfo.BaseAttr.Resistance + cardInfo.ExtraAttr.Resistance, 0);
        AccuracyAttr.Refresh(commdef.ATTR_TYPE.ACCURATE_PERCENT, cardInfo.BaseAttr.Accuracy + cardInfo.ExtraAttr.Accuracy, 0);
        MagicFindAttr.Refresh(commdef.ATTR_TYPE.MAGIC_FIND_PERCENT, cardInfo.BaseAttr.MagicFindRate + cardInfo.ExtraAttr.MagicFindRate, 0);
    }

    private void SetStar(int star, bool awakened) {
        // With star 3 and five slots, slots 0 to 2 get the normal or awakened sprite and slots 3
        // and 4 are hidden.
        for (int i = 0; i < StarList.Length; i++) {
            if (i < star) {
                StarList[i].sprite = common.Logic.LoadSprite("Prefab/Icon/Common", awakened ? "card_star_awakened" : "card_star_normal");
                StarList[i].transform.parent.gameObject.SetActive(true);
            } else {
                StarList[i].transform.parent.gameObject.SetActive(false);
            }
        }

        // When the star count exceeds the slots, the extra stars are not drawn and only this error
        // is logged.
        if (StarList.Length < star) {
            Debugger.LogError("TableCardInfo预设的星级数量不足，星级：" + star);
        }
    }

    // === Button Events ===
    private void OnMainCardSetClick() {

        CardInfo cardInfo = m_Sheet.data as CardInfo;
        // Clicks do nothing without card data or when the card is already the main card.
        if (cardInfo == null || Data.PlayerDataMgr.User.BaseAttr.MainCardId == cardInfo.Id) {
            return;
        }

        // These cards are refused on the client with the same alert as the server's MATERIAL_CARD
        // reply, and no request is sent.
        if (common.Logic.IsRainbowOrDemonCard(cardInfo.TemplateId)) {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_cannot_set_material_card_as_main_card));
            return;
        }

        Session.SendMessage(global::pb.OPCODE.USER_C_SET_MAIN_CARD, new pb.user.C_SET_MAIN_CARD { card_id = cardInfo.Id });
    }

    private void OnCardLockClick() {
        CardInfo cardInfo = m_Sheet.data as CardInfo;
        if (cardInfo != null) {
            Session.SendMessage(global::pb.OPCODE.CARD_C_SET_LOCK, new pb.card.C_SET_LOCK { card_id = cardInfo.Id });
        }
    }
}

/// <summary>
/// A plain holder pairing a rune prefix type with an activation flag and two counts; it has no
/// behaviour of its own.
/// </summary>
public class ActivatedRunePrefixInfo {
    public commdef.RUNE_PREFIX PrefixType;
    public bool IsActivated;
    public int Count;
    public int MaxCount;
}
