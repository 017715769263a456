/*
 * Popup that shows a battle unit's mana spell and lets the player cast it. OnPreStart passes the
 * caster to OnOpen, which fills the card and spell widgets from the unit's data and the spell
 * table. OnStart connects the cast and close buttons. Casting checks the spell's cooldown, then
 * either sends a cast aimed at the current turn unit or switches the battle into target selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using garravex;
using battle;
using pb;
using static Data;
using common;

public class PanelSpellCast : PanelPopupLarge
{
    public CardSlot CardSlot;
    public Image CardSchoolIcon;
    public Text CardName;
    public CardStar Star;
    public Text SpellName;
    public Text SpellDesc;
    public Image SpellIcon;
    public Text SpellLevel;
    public Image ManaPotion;
    public GameObject LeftManaPotionMask;
    public Image LeftManaPotion;
    public GameObject RightManaPotionMask;
    public Image RightManaPotion;
    public Text ManaCost;
    public Button CastBtn;
    public Button CloseBtn;

    /// <summary>
    /// Unit passed in at open. OnCastClick reads its mana spell again when the player casts.
    /// </summary>
    private Unit mCaster;

    protected override void OnPreStart()
    {
        InvokeArgs<Unit>(OnOpen);
    }

    protected override void OnStart()
    {
        CastBtn.onClick.AddListener(OnCastClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    public void OnOpen(Unit caster)
    {
        mCaster = caster;
        UnitSpell manaSpell = mCaster.GetManaSpell();
        if (manaSpell == null)
        {
            // With no mana spell, the widgets are left as they are and nothing is filled.
            return;
        }
        CardSlot.Refresh(mCaster.UnitData.TemplateId, mCaster.UnitData.Star, mCaster.UnitData.Awakened, mCaster.UnitData.Level, false);
        Card dbcCard = DbcManager.GetCard(mCaster.UnitData.TemplateId);
        CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)dbcCard.school);
        CardName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
        Star.Refresh(mCaster.UnitData.Star, mCaster.UnitData.Awakened);
        SpellDesc.text = common.Logic.GetSpellDesc(manaSpell.Id, manaSpell.Level);
        SpellLevel.text = "Lv." + manaSpell.Level;
        Spell dbcSpell = DbcManager.GetSpell(manaSpell.Id);
        SpellName.text = DbcManager.GetGlobalText(dbcSpell.name_lang_id);
        SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", dbcSpell.icon);
        ManaCost.text = common.Logic.GetSpellManaCost(manaSpell.Id, manaSpell.Level).ToString();
        // A unit with only main mana shows one potion. With a secondary mana, the single potion is
        // hidden and two masked halves show the main and secondary mana.
        if (mCaster.SecondaryMana == commdef.MANA.MANA_NONE)
        {
            ManaPotion.gameObject.SetActive(true);
            LeftManaPotionMask.SetActive(false);
            RightManaPotionMask.SetActive(false);
            ManaPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)mCaster.MainMana);
        }
        else
        {
            ManaPotion.gameObject.SetActive(false);
            LeftManaPotionMask.SetActive(true);
            RightManaPotionMask.SetActive(true);
            LeftManaPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)mCaster.MainMana);
            RightManaPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)mCaster.SecondaryMana);
        }
    }

    private void OnCastClick()
    {
        // The popup closes before any check, so it is already gone when the method returns early
        // or shows the cooldown alert.
        GameUI.Close(DbcPanel.id);

        UnitSpell manaSpell = mCaster.GetManaSpell();
        if (manaSpell == null)
        {
            return;
        }
        // Any remaining cooldown blocks the cast and shows an alert instead.
        if (manaSpell.Cooldown > 0)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_spell_cooldowning));
            return;
        }

        UnityEngine.Debugger.Log("====技能开始释放，TickCount: " + Environment.TickCount);

        Spell dbcSpell = DbcManager.GetSpell(manaSpell.Id);
        if (dbcSpell.target_type == commdef.SPELL_TARGET_TYPE.NEED_NOT_SELECT) //如果技能目标是自己，则不用选择目标，否则显示可选择的目标
        {
            // Spells that need no chosen target are sent at once, aimed at the unit whose turn it
            // is, and the battle then moves on to its next action.
            Session.SendMessage(pb.OPCODE.BATTLE_C_CAST_SPELL, new pb.battle.C_CAST_SPELL()
            {
                spell_id = manaSpell.Id,
                target = new pb.battle.SpellTarget()
                {
                    type = pb.battle.TARGET_TYPE.TARGET_UNIT,
                    unit_id = Data.BattleDataMgr.CurrentTurnUnitId
                }
            });
            mCaster.Battle.ExecuteNextBattleAction();
        }
        else
        {
            // Other spells hand control to the target selection procedure, which receives the
            // spell id.
            mCaster.Battle.SwitchProcedure(new BattleProcedureSelectTarget(mCaster.Battle, false, manaSpell.Id));
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
