/*
 * Result panel for card enhancement and evolution. It is opened with an evolve flag and a
 * CardUpInfo, and shows the card's school icon, name, level, stars, energy and before/after
 * attributes. For an evolution it shows the max-level change and hides the exp bar. Otherwise
 * Update animates the exp bar frame by frame from the old fill towards the new one, wrapping at
 * each level gained. Stop then sets the bar to the exact final value. The animation runs only
 * while IsActive has been set true and Stop has not been called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌强化结果面板
/// </summary>
public class PanelCardUpResult : PanelNormal
{
    public Image CardSchoolIcon;
    public Text CardLevel;
    public Text CardName;
    public CardStar Star;

    [Space]
    public GameObject EnergyContainer;
    public Text BattleCost;
    public Digital EnergyDigital;

    [Space]
    public GameObject ExpBarContainer;
    public Image ExpBar;
    public Text ExpPercent;

    [Space]
    public GameObject CuttingLine;

    public RectTransform AttrContainer;
    public CardUpAttr MaxLevelAttr;
    public CardUpAttr LevelAttr;

    public CardUpAttr HpAttr;
    public CardUpAttr AttackAttr;
    public CardUpAttr DefenseAttr;

    [Space]
    public Animator AttrAnimator;

    [Space]
    public Button OkBtn;
    public Text OkBtnName;

    [Space]
    public Button PanelBtn;

    private CardUpInfo mCardUpInfo;
    /// <summary>
    /// Frame count taken from config. mAverageVelocity is the total increase divided by it,
    /// measured in bar units where 1.0 is one full level.
    /// </summary>
    private int mTotalFrame;
    private float mAverageVelocity;
    private int mCurrentFrame;
    /// <summary>
    /// Progress in bar units, starting from the old exp fraction; its fractional part is the
    /// displayed fill.
    /// </summary>
    private float mCurrentValue;
    private bool mIsActive;
    private bool mIsStop;

    public bool IsActive
    {
        set { mIsActive = value; }
    }

    public bool IsStop
    {
        get { return mIsStop; }
    }

    void Update()
    {
        if (!mIsActive || mIsStop)
            return;

        // The per-frame step falls linearly from twice the average to zero, so all steps add up to
        // the total. With 5 frames and an average of 0.1 the steps are 0.2, 0.15, 0.1, 0.05 and 0,
        // summing to 0.5.
        mCurrentValue += 2 * mAverageVelocity * (mTotalFrame - 1 - mCurrentFrame) / (mTotalFrame - 1);
        // The modulo wraps the bar each time a level passes; for example, a value of 1.3 shows
        // 30%.
        ExpBar.fillAmount = mCurrentValue % 1;
        ExpPercent.text = (ExpBar.fillAmount * 100).ToString("0.0") + "%";
        mCurrentFrame++;
        // After the last frame, Stop replaces the animated fill with the exact final exp.
        if (mCurrentFrame >= mTotalFrame)
            Stop();
    }

    protected override void OnStart()
    {
        LevelAttr.Initialize(DbcManager.GetUIText(garravex.UIText.text_level));
        HpAttr.Initialize(DbcManager.GetAttrName(commdef.ATTR_TYPE.HP_FIXED));
        AttackAttr.Initialize(DbcManager.GetAttrName(commdef.ATTR_TYPE.ATTACK_FIXED));
        DefenseAttr.Initialize(DbcManager.GetAttrName(commdef.ATTR_TYPE.DEFENSE_FIXED));
        BattleCost.text = DbcManager.GetUIText(garravex.UIText.text_battle_cost);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        InvokeArgs<bool, CardUpInfo>(OnOpen);
    }

    private void OnOpen(bool isEvolve, CardUpInfo cardUpInfo)
    {
        mCardUpInfo = cardUpInfo;
        // Cleared on every open, so the exp animation waits until IsActive is set again.
        mIsActive = false;

        CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[mCardUpInfo.CardId];
        garravex.Card dbcCard = DbcManager.GetCard(cardInfo.TemplateId);

        // 卡头像
        CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)dbcCard.school);

        // 卡名字
        CardName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);

        // 等级
        CardLevel.text = "Lv." + mCardUpInfo.AfterAttr.Level;

        // 卡星级
        Star.Refresh(mCardUpInfo.AfterAttr.Star, cardInfo.Awakened);

        // 能量
        if (common.Logic.IsRainbowOrDemonCard(cardInfo.TemplateId)) // 彩虹卡、魔卡没有能量值
        {
            EnergyContainer.SetActive(false);
        }
        else
        {
            EnergyContainer.SetActive(true);
            int energy = DbcManager.GetCardEnergy(dbcCard.born_star);
            EnergyDigital.Refresh("Prefab/Icon/Common", "card_level_digital", energy);
        }

        // When the level did not change, both sides show the card's current base attributes
        // instead of the CardUpInfo values.
        if (mCardUpInfo.AfterAttr.Level == mCardUpInfo.BeforeAttr.Level)
        {
            LevelAttr.Set(cardInfo.Level, cardInfo.Level);
            HpAttr.Set(cardInfo.BaseAttr.Hp, cardInfo.BaseAttr.Hp);
            AttackAttr.Set(cardInfo.BaseAttr.Attack, cardInfo.BaseAttr.Attack);
            DefenseAttr.Set(cardInfo.BaseAttr.Defense, cardInfo.BaseAttr.Defense);
        }
        else
        {
            LevelAttr.Set(mCardUpInfo.BeforeAttr.Level, mCardUpInfo.AfterAttr.Level);
            HpAttr.Set(mCardUpInfo.BeforeAttr.Hp, mCardUpInfo.AfterAttr.Hp);
            AttackAttr.Set(mCardUpInfo.BeforeAttr.Attack, mCardUpInfo.AfterAttr.Attack);
            DefenseAttr.Set(mCardUpInfo.BeforeAttr.Defense, mCardUpInfo.AfterAttr.Defense);
        }

        if (isEvolve)
        {
            ExpBarContainer.SetActive(false);
            CuttingLine.SetActive(false);
            MaxLevelAttr.gameObject.SetActive(true);

            // The max-level row compares the level cap for the before star against the cap for the
            // after star.
            garravex.CardMaxLevel cardMaxLevelBefore = DbcManager.GetCardMaxLevel(mCardUpInfo.BeforeAttr.Star);
            garravex.CardMaxLevel cardMaxLevelAfter = DbcManager.GetCardMaxLevel(mCardUpInfo.AfterAttr.Star);
            MaxLevelAttr.Set(cardMaxLevelBefore.max_level, cardMaxLevelAfter.max_level);

            Vector2 pos = AttrContainer.anchoredPosition;
            pos.y = 45;
            AttrContainer.anchoredPosition = pos;
        }
        else
        {
            ExpBarContainer.SetActive(true);
            CuttingLine.SetActive(true);
            MaxLevelAttr.gameObject.SetActive(false);

            // When neither exp nor level changed, Stop is called at once and the bar shows its
            // final state without animating.
            if (mCardUpInfo.AfterAttr.Exp == mCardUpInfo.BeforeAttr.Exp && mCardUpInfo.AfterAttr.Level == mCardUpInfo.BeforeAttr.Level)
                Stop();
            else
            {
                Debugger.LogFormat("强化结果：等级增加：{0}，剩余经验：{1}", mCardUpInfo.AfterAttr.Level - mCardUpInfo.BeforeAttr.Level, mCardUpInfo.AfterAttr.Exp);

                // A configured frame count of zero or less disables the animation.
                if (Data.PlayerDataMgr.Config.CardExpBarIncreaseFrame <= 0)
                    Stop();
                else
                {
                    // 经验条动画
                    float totalIncreaseValue;
                    int oldLevelMaxExp = DbcManager.GetCardLevelUp(mCardUpInfo.BeforeAttr.Star, mCardUpInfo.BeforeAttr.Level);

                    // Same level: the increase is the exp gained over the old level's requirement;
                    // for example, 200 to 500 of 1000 gives 0.3.
                    if (mCardUpInfo.AfterAttr.Level == mCardUpInfo.BeforeAttr.Level)
                        totalIncreaseValue = (mCardUpInfo.AfterAttr.Exp - mCardUpInfo.BeforeAttr.Exp) * 1f / oldLevelMaxExp;  // 当前经验条的增加值
                    else
                    {
                        garravex.CardMaxLevel maxLevel = DbcManager.GetCardMaxLevel(mCardUpInfo.AfterAttr.Star);
                        // Below the new star's cap, the increase is (after level + after fraction)
                        // minus (before level + before fraction). For example, level 3 at 400/1000
                        // to level 5 at 250/500 gives 5.5 - 3.4 = 2.1. At the cap the increase
                        // instead ends on a whole level.
                        if (mCardUpInfo.AfterAttr.Level < maxLevel.max_level)
                        {
                            int newLevelMaxExp = DbcManager.GetCardLevelUp(mCardUpInfo.AfterAttr.Star, mCardUpInfo.AfterAttr.Level);
                            totalIncreaseValue = (mCardUpInfo.AfterAttr.Level + mCardUpInfo.AfterAttr.Exp * 1f / newLevelMaxExp)
                                - (mCardUpInfo.BeforeAttr.Level + mCardUpInfo.BeforeAttr.Exp * 1f / oldLevelMaxExp);
                        }
                        else
                            totalIncreaseValue = (mCardUpInfo.AfterAttr.Level - mCardUpInfo.BeforeAttr.Level) - (mCardUpInfo.BeforeAttr.Exp * 1f / oldLevelMaxExp);
                    }

                    mTotalFrame = Data.PlayerDataMgr.Config.CardExpBarIncreaseFrame;
                    mAverageVelocity = totalIncreaseValue / mTotalFrame;
                    mCurrentFrame = 0;
                    // The animation starts from the old exp fraction of the old level's
                    // requirement.
                    mCurrentValue = mCardUpInfo.BeforeAttr.Exp * 1f / oldLevelMaxExp;
                    ExpBar.fillAmount = mCurrentValue;
                }
            }
        }
    }

    /// <summary>
    /// An expNeed of 0 means a full bar showing 100%. Stop passes 0 when the card is at its level
    /// cap.
    /// </summary>
    private void SetExpBar(int exp, int expNeed)
    {
        if (expNeed == 0)
        {
            ExpBar.fillAmount = 1;
            ExpPercent.text = "100%";
        }
        else
        {
            // 经验条
            ExpBar.fillAmount = exp * 1f / expNeed;

            // 经验条数值
            ExpPercent.text = common.Logic.Percent(exp, expNeed, "0.#");
        }  
    }

    /// <summary>
    /// Also called directly from OnOpen when nothing is to animate. Below the cap it fills the bar
    /// with the after exp against the after star and level requirement; at the cap it shows a full
    /// bar.
    /// </summary>
    public void Stop()
    {
        mIsStop = true;

        garravex.CardMaxLevel maxLevel = DbcManager.GetCardMaxLevel(mCardUpInfo.AfterAttr.Star);
        if (mCardUpInfo.AfterAttr.Level < maxLevel.max_level)
        {
            int expNeed = DbcManager.GetCardLevelUp(mCardUpInfo.AfterAttr.Star, mCardUpInfo.AfterAttr.Level);
            SetExpBar(mCardUpInfo.AfterAttr.Exp, expNeed);
        }
        else
            SetExpBar(0, 0); // 满级，经验条显示为满
    }
}
