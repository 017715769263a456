/*
 * Popup showing one enemy unit's details from formation data. The opener passes a unit and its
 * formation entry through InvokeArgs. OnOpen looks up the card template, picks either the boss
 * spell list or the normal or awakened spell set, and hands everything to the MonsterDetail child.
 * Each frame the panel resizes its own container to the child's height plus a fixed margin.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using System.Collections.Generic;
using commdef;

public class PanelMonsterDetail : PanelPopupLarge
{
    public RectTransform Container;

    public MonsterDetail MonsterDetail;

    public Button CloseBtn;

    /// <summary>
    /// Scratch vector written every frame by Update; the width is copied back unchanged, so only
    /// the height follows the content.
    /// </summary>
    private Vector2 mSizeDelta = new Vector2();

    void Update()
    {
        mSizeDelta.x = Container.sizeDelta.x;
        // Keeps a 100-unit margin over the detail content; for example, content 600 high gives a
        // container 700 high.
        mSizeDelta.y = MonsterDetail.Container.sizeDelta.y + 100;
        Container.sizeDelta = mSizeDelta;
    }

    protected override void OnPreStart()
    {
        InvokeArgs<BattleFormation.UnitInfo, MonsterFormationInfo>(OnOpen);
    }
    
    protected override void OnStart ()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
	}

    private void OnOpen(BattleFormation.UnitInfo unitInfo, MonsterFormationInfo formationInfo)
    {
        Card dbcCard = DbcManager.GetCard(formationInfo.TemplateId);
        int leaderSpell = 0;
        List<int> spellList;
        // Big bosses and crystals take their spells from boss data and have no leader spell, so
        // leaderSpell stays 0 for them.
        if (unitInfo.unit_type == UNIT_TYPE.UNIT_BIG_BOSS || unitInfo.unit_type == UNIT_TYPE.UNIT_CRYSTAL)
        {
            spellList = common.Logic.GetBossSpell(dbcCard.boss_data);
        }
        else
        {
            Card.Data data = formationInfo.Awakened ? dbcCard.awakened_data : dbcCard.normal_data;
            spellList = common.Logic.GetCardSpell(data);
            leaderSpell = data.leader_spell_id;
        }
        
        List<SpellInfo> spellInfoList = new List<SpellInfo>();
        for (int i = 0; i < spellList.Count; i++)
        {
            spellInfoList.Add(new SpellInfo() { Id = spellList[i] });
        }
        MonsterDetail.Refresh(unitInfo.unit_show_type, formationInfo.TemplateId, formationInfo.Star, formationInfo.Awakened, formationInfo.Level, leaderSpell, spellInfoList);

        // Applies the new size at once instead of waiting for the next frame's Update.
        Update();
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
