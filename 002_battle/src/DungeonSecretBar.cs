/*
 * Shows one secret battle row with the card that opened it, its expiry countdown and its energy
 * cost. Refresh stores the card template and battle row that the fight button later needs. A click
 * first checks the player's energy against the cost, and only then passes the card id and basement
 * to ClickCallback.
 */
using common;
using garravex;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class DungeonSecretBar : ScrollCell
{
    public Image Background;

    public Image Avatar;

    public CardStar BasementStar;

    public Text BasementLevel;

    public Text BasementName;

    public Countdown Countdown;

    public Digital CostDigital;

    public Button BattleBtn;

    public Text BattleBtnName;

    private Callback<int, int> mClickCallback;

    private int mCardTemplateId;

    private SecretBattle mDbcSecretBattle;

    public Callback<int, int> ClickCallback
    {
        set
        {
            mClickCallback = value;
        }
    }

    private void Start()
    {
        BasementStar.gameObject.SetActive(false);

        BattleBtnName.text = DbcManager.GetUIText(UIText.btn_fight);

        BattleBtn.onClick.AddListener(OnBattleClick);
    }

    public void Refresh(SecretInfo secretInfo, SecretBattle dbcSecretBattle)
    {
        mCardTemplateId = secretInfo.CardTemplateId;
        mDbcSecretBattle = dbcSecretBattle;

        Countdown.ExpiredUtc = secretInfo.ExpiredUtc;

        garravex.Card dbcCard = DbcManager.GetCard(mCardTemplateId);

        Background.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "dungeon_basement_bar_bg_" + (int)dbcCard.school);
        Avatar.sprite = common.Logic.LoadSprite("Prefab/Card", dbcCard.image);
        // Native size is applied first, so the per-family scale below works on the sprite's real
        // size.
        Avatar.SetNativeSize();

        Vector3 cardInfo;
        // The config vector packs the anchored position in x and y and a uniform scale in z.
        // Families without an entry leave the scale and position as they were.
        if (PlayerDataMgr.Config.FamilyId2SecretCardPoint.TryGetValue(dbcCard.family, out cardInfo))
        {
            Avatar.rectTransform.localScale = new Vector3(cardInfo.z, cardInfo.z, 1.0f);
            Avatar.rectTransform.anchoredPosition = cardInfo;
        }

        BasementStar.Refresh(dbcSecretBattle.monster_star, false);
        BasementLevel.text = "Lv." + dbcSecretBattle.monster_level;
        BasementName.text = string.Format(DbcManager.GetUIText(UIText.text_dungeon_xxx_basement), dbcSecretBattle.basement);
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", dbcSecretBattle.energy_cost);
    }

    private void OnBattleClick()
    {
        // With too little energy the energy panel opens and the callback is not called.
        if (PlayerDataMgr.User.BaseAttr.Energy < mDbcSecretBattle.energy_cost)
        {
            GameUI.Open(garravex.PanelId.energy_deficiency);
            return;
        }

        if (mClickCallback != null)
        {
            mClickCallback(mCardTemplateId, mDbcSecretBattle.basement);
        }
    }
}
