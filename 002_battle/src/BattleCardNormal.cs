/*
 * Drives the full-size battle card for one unit. On initialization it reads the unit's formation
 * slot to choose between its own HP slider and the battle UI's shared big slider, crops the avatar
 * sprite to its frame, and builds the spell panel, mana bottle, buff slots and turn marks from
 * prefabs under their parent transforms. The overridden On... hooks then pass HP, action step,
 * mana, buff and spell changes to those built children. Most hooks check for null because the mana
 * bottle and spell panel exist only when the unit has a mana spell or battle spells. Clicking the
 * card may set or clear the auto-fight focus target before the click callback runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BattleCardNormal : BattleCard
{
    // Interfaces

    public Image SpellImage;
    public RectTransform BattleSpellParent;

    public RectTransform ManaBottleParent;
    public Image SpellIcon;

    public Image Avatar;

    public RectTransform TurnMarkAllyParent;
    public RectTransform TurnMarkEnemyParent;

    public RectTransform BattleSliderParent;

    public RectTransform BuffParentContainer;
    public HorizontalLayoutGroup BuffParent1;
    public HorizontalLayoutGroup BuffParent2;

    public Button CardBtn;

    // Variables

    private int mBuffCountPerLine;

    /// <summary>
    /// Pool of buff slots, two rows of mBuffCountPerLine each. It is filled once in
    /// BuildBuffSlotList, and after that OnBuffUpdate only sets and toggles the slots.
    /// </summary>
    private List<BattleBuffSlot> mBuffSlotList = new List<BattleBuffSlot>();

    /// <summary>
    /// Holds either a slider built for this card or, for big bosses, the battle UI's shared big
    /// slider; the HP and action handlers skip it while it is null.
    /// </summary>
    private BattleSlider mBattleSlider;
    /// <summary>
    /// Stays null unless the unit has a mana spell, because it is built only in that branch of
    /// OnInitialize.
    /// </summary>
    private ManaBottle mManaBottle;
    /// <summary>
    /// Built when the unit first has battle spells and destroyed when the spell list becomes empty,
    /// so it can be rebuilt later.
    /// </summary>
    private BattleSpell mBattleSpell;

    private GameObject mTurnMarkAlly;
    private GameObject mTurnMarkEnemy;

    /// <summary>
    /// Original sprite, captured before SetAvatar may replace Avatar.sprite with a cropped copy;
    /// OnGetAvatar returns this uncropped one.
    /// </summary>
    private Sprite mAvatar;

    // Unity built-in methods

    private void Start()
    {
        CardBtn.onClick.AddListener(OnCardClick);
    }

    // Base methods
    protected override void OnInitialize()
    {
        // Avatar
        mAvatar = Avatar.sprite;
        SetImageGrayBlurOwner(gameObject);

        // Card
        if (!mOwner.IsAlly)
        {
            // Enemy cards are flipped; the same ally flag also decides which formation table is
            // read below.
            CardReverse();
        }

        garravex.BattleFormation formation = DbcManager.GetBattleFormation(mOwner.IsAlly ? Data.BattleDataMgr.AllyFormationType : Data.BattleDataMgr.EnemyFormationType);
        // The unit's position number picks its entry in the formation, and that entry's show type
        // selects the slider style.
        garravex.BattleFormation.UnitInfo formationUnitInfo = common.Logic.GetFormationUnitInfoByPositionNumber(formation, mOwner.Attr.PositionNumber);

        switch (formationUnitInfo.unit_show_type)
        {
            case garravex.UnitShowType.small_boss:
                // Slider
                BuildBattleSlider();

                // The vertical offset is applied before SetAvatar runs, so the crop is computed
                // from the shifted position.
                if (mOwner.CardConfig.SmallBossAvatarOffsetV != 0)
                {
                    Vector2 avatarAnchoredPosition = Avatar.rectTransform.anchoredPosition;
                    avatarAnchoredPosition.y += mOwner.CardConfig.SmallBossAvatarOffsetV;
                    Avatar.rectTransform.anchoredPosition = avatarAnchoredPosition;
                }
                break;
            case garravex.UnitShowType.big_boss:
                // Big slider
                mBattleSlider = mOwner.Battle.BattleUI.BigBattleSlider;
                mBattleSlider.Initialize(mOwner.Attr.Hp, mOwner.Attr.MaxHp, mOwner.Attr.Step);
                break;
            default:
                // Slider
                BuildBattleSlider();
                break;
        }

        // Avatar
        SetAvatar();

        // Called directly so the spell panel is built or skipped at start by the same rules used
        // for later spell updates.
        OnBattleSpellUpdate();

        // Mana
        UnitSpell manaSpell = mOwner.GetManaSpell();
        // Units without a mana spell get no icon and no bottle; mManaBottle stays null and the
        // mana handlers skip it.
        if (manaSpell != null)
        {
            garravex.Spell mspell = DbcManager.GetSpell(manaSpell.Id);
            SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", mspell.icon);

            BuildManaBottle();
            // The bottle must exist before values are pushed into it, so it is built first and
            // then refreshed.
            mManaBottle.Refresh(mOwner.MainMana, mOwner.SecondaryMana);
            ManaUpdate(manaSpell.Mana, manaSpell.MaxMana);
        }

        // Buff
        BuildBuffSlotList();

        // Turn mark
        BuildTurnMarkAlly();
        // Both marks are built for every card and start hidden; OnSetTurnMarkActive shows only the
        // one for the unit's side.
        BuildTurnMarkEnemy();
    }

    protected override void OnDie()
    {
        // The animation restarts from its first frame at the current battle speed multiplier.
        AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
        AnimatorCtrl.Play("card_die", 0, 0f);
        mBattleSlider.CardDie();
    }

    protected override void OnRevive()
    {
        AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
        AnimatorCtrl.Play("card_revive", 0, 0f);
        mBattleSlider.CardRevive();
    }

    protected override void OnHpUpdate(int lastHp, int hp, int maxHp)
    {
        if (null != mBattleSlider)
        {
            mBattleSlider.HpUpdate(lastHp, hp, maxHp);
        }
    }

    protected override void OnActionUpdate(int step)
    {
        if (null != mBattleSlider)
        {
            mBattleSlider.ActionUpdate(step);
        }
        Debugger.LogFormat("Unit id: {0}，行动条更新：" + step, mOwner.UnitData.UnitId);
    }

    protected override void OnManaUpdate(int mana, int maxMana)
    {
        // Mana counts as full only when maxMana is positive, so a zero maximum always shows the
        // bottle. Example: 5/5 shows the spell image and icon and hides the bottle, while 4/5 does
        // the opposite.
        if (0 < maxMana && mana >= maxMana)
        {
            SpellImage.gameObject.SetActive(true);
            SpellIcon.transform.parent.gameObject.SetActive(true);
            SetManaBottleActive(false);
        }
        else
        {
            SpellImage.gameObject.SetActive(false);
            SpellIcon.transform.parent.gameObject.SetActive(false);
            SetManaBottleActive(true);
        }
        if (null != mManaBottle)
        {
            mManaBottle.ManaUpdate(mana, maxMana);
        }
    }

    protected override void OnBuffUpdate(List<BuffInfo> list)
    {
        // A null or empty list hides both rows and returns early; each slot keeps its previous
        // state until the next non-empty update.
        if (null == list || 0 == list.Count)
        {
            BuffParent1.gameObject.SetActive(false);
            BuffParent2.gameObject.SetActive(false);
            return;
        }

        // Buffs beyond the pooled slots are logged and not shown, because the loop below walks
        // only the existing slots.
        if (mBuffSlotList.Count < list.Count)
        {
            Debugger.LogError("预留的BuffSlot数量不足，数量：" + list.Count);
        }

        for (int index = 0; index < mBuffSlotList.Count; index++)
        {
            if (index < list.Count)
            {
                mBuffSlotList[index].Set(list[index].Type, list[index].DurationTurn);
                mBuffSlotList[index].gameObject.SetActive(true);
            }
            else
            {
                mBuffSlotList[index].gameObject.SetActive(false);
            }
        }

        // Row widths assume 26-unit slots, and each visible buff adds 26 plus the row spacing.
        // Example: spacing 4, five per line and seven buffs gives row 1 a width of 150 and row 2 a
        // width of 60.
        RectTransform rt = BuffParent1.transform as RectTransform;
        Vector2 size;

        if (list.Count > mBuffCountPerLine)
        {
            size.x = (26f + BuffParent1.spacing) * mBuffCountPerLine;
            size.y = rt.sizeDelta.y;
            rt.sizeDelta = size;

            rt = BuffParent2.transform as RectTransform;
            // Row 2 also uses BuffParent1's spacing, so both rows are sized the same way.
            size.x = (26f + BuffParent1.spacing) * (list.Count - mBuffCountPerLine);
            size.y = rt.sizeDelta.y;
            rt.sizeDelta = size;

            BuffParent2.gameObject.SetActive(true);
        }
        else
        {
            size.x = (26f + BuffParent1.spacing) * list.Count;
            size.y = rt.sizeDelta.y;
            rt.sizeDelta = size;

            BuffParent2.gameObject.SetActive(false);
        }

        BuffParent1.gameObject.SetActive(true);
    }

    protected override void OnBattleSpellStackCountUpdate(int spellId, int stackCount)
    {
        if (null != mBattleSpell)
        {
            mBattleSpell.Refresh(spellId, stackCount);
        }
    }

    protected override void OnBattleSpellUpdate()
    {
        List<UnitSpell> list = mOwner.GetBattleSpell();

        if (list.Count > 0)
        {
            // The first non-empty list builds the panel and moves its tooltip to the card's side;
            // later lists only update the slots.
            if (null == mBattleSpell)
            {
                BuildBattleSpell();
                mBattleSpell.SpellSlotUpdate(list);
                BattleSpellTootipDirectionUpdate();
            }
            else
            {
                mBattleSpell.SpellSlotUpdate(list);
            }
        }
        else if (null != mBattleSpell)
        {
            // Destroying the panel and clearing the field lets a later non-empty list build it
            // again.
            Destroy(mBattleSpell.gameObject);
            mBattleSpell = null;
        }
    }

    protected override void OnSetTurnMarkActive(bool value)
    {
        if (mOwner.IsAlly)
        {
            // Only the mark matching the unit's side can be shown; the other is always hidden.
            mTurnMarkAlly.SetActive(value);
            mTurnMarkEnemy.SetActive(false);
        }
        else
        {
            mTurnMarkAlly.SetActive(false);
            mTurnMarkEnemy.SetActive(value);
        }
    }

    protected override Sprite OnGetAvatar()
    {
        return mAvatar;
    }

    protected override Vector3 OnGetManaBottlePosition()
    {
        // Returns the world position of the bottle's parent, which is valid even when no bottle
        // was built.
        return ManaBottleParent.position;
    }

    // Custom methods

    private void SetManaBottleActive(bool value)
    {
        if (null != mManaBottle)
        {
            mManaBottle.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Keeps the tooltip's x distance but makes it positive for allies and negative for enemies.
    /// Example: x = -40 becomes 40 for an ally and stays -40 for an enemy.
    /// </summary>
    public void BattleSpellTootipDirectionUpdate()
    {
        if (null == mBattleSpell)
        {
            return;
        }

        RectTransform rt = mBattleSpell.SpellTooltip.transform as RectTransform;
        Vector2 pos = rt.anchoredPosition;
        pos.x = mOwner.IsAlly ? Mathf.Abs(pos.x) : -Mathf.Abs(pos.x);
        rt.anchoredPosition = pos;
    }

    private void SetAvatar()
    {
        Vector3 scale = Avatar.rectTransform.localScale;
        Vector2 anchoredPosition = Avatar.rectTransform.anchoredPosition;
        RectTransform parentRT = Avatar.rectTransform.parent as RectTransform;
        // Works in texture pixels: dividing the parent frame by the avatar's scale gives the
        // visible area, whose origin in the texture is measured from the texture's horizontal
        // centre and top edge, less the anchored offset.
        float width = parentRT.rect.width / scale.x;
        float height = parentRT.rect.height / scale.y;
        float anchoredPositionOffsetV = 0f;

        // Example: a 200x300 texture, scale 1, anchored (0,0) and a 100x120 parent give x = 100 -
        // 50 = 50 and y = 300 - 120 = 180, which is a 100x120 crop from the top centre.
        float x = mAvatar.texture.width / 2f - anchoredPosition.x / scale.x;
        float y = mAvatar.texture.height - anchoredPosition.y / scale.y;
        x -= width / 2f;
        y -= height;
        // Overflow on the left or bottom shrinks the rect rather than moving it.
        if (x < 0f)
        {
            width += x;
            x = 0f;
        }
        if (x > mAvatar.texture.width)
        {
            x = mAvatar.texture.width;
        }
        if (y < 0f)
        {
            height += y;
            y = 0f;
        }
        if (y > mAvatar.texture.height)
        {
            y = mAvatar.texture.height;
        }
        if (x + width > mAvatar.texture.width)
        {
            width = mAvatar.texture.width - x;
        }
        // When the frame reaches past the top, height is cut, and the cut part, turned back into
        // UI units by scale.y, becomes a downward offset that keeps the remaining image aligned.
        if (y + height > mAvatar.texture.height)
        {
            anchoredPositionOffsetV = -(y + height - mAvatar.texture.height) * scale.y;
            height = mAvatar.texture.height - y;
        }

        // A rect at the origin that fits inside the texture means nothing was cropped, so the
        // original sprite and position are kept.
        if (0f == x && 0f == y && width <= mAvatar.texture.width && height <= mAvatar.texture.height)
        {
            return;
        }

        // Any exception while creating or applying the cropped sprite is logged, and the avatar
        // keeps whatever state it had reached.
        try
        {
            Sprite s = Sprite.Create(mAvatar.texture, new Rect(x, y, width, height), mAvatar.pivot, mAvatar.pixelsPerUnit);
            s.name = mAvatar.name + "_avatar";
            Avatar.sprite = s;
            Avatar.SetNativeSize();
            // SetNativeSize sizes the image to the crop, and x is reset because the crop already
            // includes the horizontal offset.
            anchoredPosition.x = 0;
            anchoredPosition.y = anchoredPositionOffsetV;
            Avatar.rectTransform.anchoredPosition = anchoredPosition;
        }
        catch (System.Exception e)
        {
            Debugger.LogException(e);
        }
    }

    private void BuildBattleSlider()
    {
        Object src = ResourceManager.Load("Prefab/Battle/Main", "BattleSlider");
        var nguiGO = Instantiate(src) as GameObject;
        RectTransform rt = nguiGO.transform as RectTransform;
        rt.SetParent(BattleSliderParent);
        rt.localScale = Vector3.one;
        rt.anchoredPosition = Vector2.zero;
        // SetParent keeps the world transform by default, so the local scale, position and
        // rotation are reset to make the instance sit exactly on its parent.
        rt.localRotation = Quaternion.Euler(0f, 0f, 0f);

        mBattleSlider = nguiGO.GetComponent<BattleSlider>();
        mBattleSlider.Initialize(mOwner.Attr.Hp, mOwner.Attr.MaxHp, mOwner.Attr.Step);

        SetImageGrayBlurOwner(nguiGO);
    }

    private void BuildBattleSpell()
    {
        Object src = ResourceManager.Load("Prefab/Battle/Main", "BattleSpell");
        var nguiGO = Instantiate(src) as GameObject;
        RectTransform rt = nguiGO.transform as RectTransform;
        rt.SetParent(BattleSpellParent);
        rt.localScale = Vector3.one;
        rt.anchoredPosition = Vector2.zero;
        rt.localRotation = Quaternion.Euler(0f, 0f, 0f);

        mBattleSpell = nguiGO.GetComponent<BattleSpell>();
        // Gives the spell panel its unit so it can read spell data.
        mBattleSpell.Owner = mOwner;

        SetImageGrayBlurOwner(nguiGO);
    }

    private void BuildManaBottle()
    {
        // Scale comes from an optional CardRuntimeConfig on the parent; when the config is missing
        // or its scale is 1, the parent is left unchanged.
        CardRuntimeConfig cfg = transform.parent.GetComponent<CardRuntimeConfig>();
        if (null != cfg && 1f != cfg.ManaBottleScale)
        {
            ManaBottleParent.localScale = new Vector3(cfg.ManaBottleScale, cfg.ManaBottleScale, 1f);
        }

        Object src = ResourceManager.Load("Prefab/Battle/Main", "ManaBottle");
        var nguiGO = Instantiate(src) as GameObject;
        RectTransform rt = nguiGO.transform as RectTransform;
        rt.SetParent(ManaBottleParent);
        rt.localScale = Vector3.one;
        rt.anchoredPosition = Vector2.zero;
        rt.localRotation = Quaternion.Euler(0f, 0f, 0f);

        mManaBottle = nguiGO.GetComponent<ManaBottle>();

        SetImageGrayBlurOwner(nguiGO);
    }

    private void BuildBuffSlotList()
    {
        CardRuntimeConfig cfg = transform.parent.GetComponent<CardRuntimeConfig>();
        if (null != cfg && 1f != cfg.BuffScale)
        {
            // Slots per row is how many 26-unit slots with spacing fit in the unscaled container
            // width. Because n slots take n*26 + (n-1)*s, adding one s gives floor((W + s) / (26 +
            // s)). Example: width 180, scale 1.5 and spacing 4 give floor((120 + 4) / 30) = 4.
            mBuffCountPerLine = Mathf.FloorToInt(((BuffParentContainer.rect.width / cfg.BuffScale) + BuffParent1.spacing) / (26f + BuffParent1.spacing));
            BuffParentContainer.localScale = new Vector3(cfg.BuffScale, cfg.BuffScale, 1f);
        }
        else
        {
            mBuffCountPerLine = Mathf.FloorToInt((BuffParentContainer.rect.width + BuffParent1.spacing) / (26f + BuffParent1.spacing));
        }
        Object src = ResourceManager.Load("Prefab/Battle/Main", "BattleBuffSlot");
        Vector3 scale = Vector3.one;
        // Twice the per-row count is pooled; the first half goes to row 1 and the rest to row 2,
        // and all slots start hidden.
        for (int i = 0, l = mBuffCountPerLine * 2; i < l; i++)
        {
            var nguiGO = Instantiate(src) as GameObject;
            nguiGO.transform.SetParent((i < mBuffCountPerLine) ? BuffParent1.transform : BuffParent2.transform);
            nguiGO.transform.localScale = scale;
            nguiGO.SetActive(false);
            BattleBuffSlot slot = nguiGO.GetComponent<BattleBuffSlot>();
            mBuffSlotList.Add(slot);
            SetImageGrayBlurOwner(nguiGO);
        }
    }

    private void BuildTurnMarkAlly()
    {
        // Mark prefabs come from the battle data config and are placed at the centre of their
        // parent.
        mTurnMarkAlly = GameObject.Instantiate(Data.BattleDataMgr.Config.TurnMarkAlly);
        mTurnMarkAlly.transform.SetParent(TurnMarkAllyParent);
        mTurnMarkAlly.transform.localScale = Vector3.one;
        mTurnMarkAlly.transform.localPosition = Vector2.zero;
        mTurnMarkAlly.SetActive(false);
    }

    private void BuildTurnMarkEnemy()
    {
        mTurnMarkEnemy = GameObject.Instantiate(Data.BattleDataMgr.Config.TurnMarkEnemy);
        mTurnMarkEnemy.transform.SetParent(TurnMarkEnemyParent);
        mTurnMarkEnemy.transform.localScale = Vector3.one;
        mTurnMarkEnemy.transform.localPosition = Vector2.zero;
        mTurnMarkEnemy.SetActive(false);
    }

    // Event handler

    private void OnCardClick()
    {
        // Clicking a living enemy during auto-fight marks a manual takeover and toggles focus:
        // clicking the focused enemy again clears the focus to 0, and clicking any other enemy
        // makes it the focus.
        if (Data.BattleDataMgr.IsAutoFight && !mOwner.IsDead && !mOwner.IsAlly)
        {
            Data.BattleDataMgr.IsTakeover = true;
            Data.BattleDataMgr.FocusTargetId = (mOwner.UnitData.UnitId == Data.BattleDataMgr.FocusTargetId) ? 0 : mOwner.UnitData.UnitId;
        }

        // The click callback runs on every click, whether or not the focus changed.
        if (null != mClickCall)
        {
            mClickCall(mOwner);
        }
    }
}
