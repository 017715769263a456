/*
 * Popup that shows the details of one battle unit. OnPreStart hands the Unit argument to OnOpen,
 * which collects the unit's spells with their levels and fills MonsterDetail. Update resizes the
 * container every frame to the detail's height plus padding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using battle;

public class PanelBattleCardDetail : PanelPopupLarge
{
    public RectTransform Container;

    public MonsterDetail MonsterDetail;
    public Button CloseBtn;

    private Vector2 mSizeDelta;


    private void Update()
    {
        mSizeDelta.x = Container.sizeDelta.x;
        // Adds 100 units to MonsterDetail's height, so the frame follows the content as it changes
        // height.
        mSizeDelta.y = MonsterDetail.Container.sizeDelta.y + 100;
        Container.sizeDelta = mSizeDelta;
    }

    protected override void OnPreStart()
    {
        InvokeArgs<Unit>(OnOpen);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    private void OnOpen(Unit unit)
    {
        var card = DbcManager.GetCard(unit.UnitData.TemplateId);
        var battle = DbcManager.GetBattleFormation(unit.IsAlly ? Data.BattleDataMgr.AllyFormationType : Data.BattleDataMgr.EnemyFormationType);
        var info = common.Logic.GetFormationUnitInfoByPositionNumber(battle, unit.Attr.PositionNumber);

        int leaderSpell = 0;
        List<int> spellIds;
        // Boss, crystal and summon units take their spell list from the card's boss data and have
        // no leader spell. Other units use their awakened or normal data, which also supplies the
        // leader spell.
        if (info.unit_type == commdef.UNIT_TYPE.UNIT_BIG_BOSS || info.unit_type == commdef.UNIT_TYPE.UNIT_CRYSTAL || info.unit_type == commdef.UNIT_TYPE.UNIT_SUMMON)
        {
            spellIds = common.Logic.GetBossSpell(card.boss_data);
        }
        else
        {
            var data = unit.UnitData.Awakened ? card.awakened_data : card.normal_data;
            spellIds = common.Logic.GetCardSpell(data);
            leaderSpell = data.leader_spell_id;
        }

        var spellInfos = new List<SpellInfo>();
        for (int i = 0; i < spellIds.Count; ++i)
        {
            // Lists only the spells this unit actually has, at the unit's own levels.
            var spell = unit.GetSpell(spellIds[i]);
            if (null != spell)
                spellInfos.Add(new SpellInfo { Id = spell.Id, Level = spell.Level });
        }

        MonsterDetail.Refresh(info.unit_show_type, unit.UnitData.TemplateId, unit.UnitData.Star, unit.UnitData.Awakened, unit.UnitData.Level, leaderSpell, spellInfos, false);

        // Called directly so the container is sized before the next frame's Update runs.
        Update();
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
