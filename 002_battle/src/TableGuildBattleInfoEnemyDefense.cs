/*
 * Shows a rival's two-round defense formation together with the leader-skill text for each round.
 * OnStart builds one hidden slot per parent transform, numbers the positions within each round and
 * marks the leader position. OnTableShow asks for the formation of the rival id in m_Sheet.data.
 * The reply fills each slot by position from round_1 or round_2 and hides the slots with no card.
 * The leader slots that end up active then feed the two spell description bars. The IsActive flag
 * on each slot links the reply handler to the leader lookup.
 */
using System.Collections.Generic;
using common;
using garravex;
using static Data;
using pb;
using UnityEngine;

public class TableGuildBattleInfoEnemyDefense : PanelTable
{
    public RectTransform[] FormationSlotRound1Parent;
    public RectTransform[] FormationSlotRound2Parent;
    public LeaderSpellDescriptionBar LeaderSpellDescBarRound1;
    public LeaderSpellDescriptionBar LeaderSpellDescBarRound2;

    private GuildBattleEnemyFormationSlot[] mFormationSlotList;
    
    protected override void OnStart()
    {
        RegisterProtocolEvent<guild.S_QUERY_RIVAL_FORMATION>(OPCODE.GUILD_S_QUERY_RIVAL_FORMATION, OnQueryEnemyFormation);
        
        BuildFormationSlot();
    }

    protected override void OnTableShow()
    {
        Session.SendMessage(OPCODE.GUILD_C_QUERY_RIVAL_FORMATION, new guild.C_QUERY_RIVAL_FORMATION()
        {
            rival_id = (long)m_Sheet.data,
        });
    }

    private void OnQueryEnemyFormation(guild.S_QUERY_RIVAL_FORMATION msg)
    {
        var rivalId = (long)m_Sheet.data;
        // Replies for any rival other than the one this sheet was opened for are ignored.
        if (rivalId != msg.rival_id)
            return;
        
        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            // Each slot searches only its own round's list, by its 1-based position number.
            var rivalCard = GetEnemyCard(mFormationSlotList[i].PositionNumber, mFormationSlotList[i].RoundId == 1 ? msg.round_1 : msg.round_2);
            if (rivalCard == null)
            {
                mFormationSlotList[i].IsActive = false;
                mFormationSlotList[i].gameObject.SetActive(false);
            }
            else
            {
                // A slot that shows a card is marked active, so the leader lookup below can find it.
                mFormationSlotList[i].IsActive = true;
                mFormationSlotList[i].gameObject.SetActive(true);
                mFormationSlotList[i].Refresh(rivalCard);
            }
        }

        RefreshLeaderSpellDesc();
    }

    private void BuildFormationSlot()
    {
        var battleType = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_GUILD_BATTLE);
        var battleFormation = DbcManager.GetBattleFormation(battleType.ally_formation_type);

        // The array holds one slot per parent across both rounds, round 1 first; with 3 and 3
        // parents it holds 6 slots.
        mFormationSlotList = new GuildBattleEnemyFormationSlot[FormationSlotRound1Parent.Length + FormationSlotRound2Parent.Length];

        Vector3 formationScale = Vector3.one;
        Vector2 formationPos = Vector2.zero;

        var prefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleEnemyFormationSlot");
        for (var i = 0; i < mFormationSlotList.Length; i++)
        {
            var go = Instantiate(prefab) as GameObject;
            var slot = go.GetComponent<GuildBattleEnemyFormationSlot>();
            var formationTransform = (RectTransform)go.transform;
            RectTransform parent;
            if (i < FormationSlotRound1Parent.Length)
            {
                parent = FormationSlotRound1Parent[i];
                slot.RoundId = 1;
                slot.PositionNumber = i + 1;
            }
            else
            {
                // An index past round 1 maps back to a per-round position: with 3 round-1 parents,
                // i = 4 uses FormationSlotRound2Parent[1] and position 2.
                parent = FormationSlotRound2Parent[i - FormationSlotRound1Parent.Length];
                slot.RoundId = 2;
                slot.PositionNumber = i - FormationSlotRound1Parent.Length + 1;
            }
            formationTransform.SetParent(parent);
            formationTransform.localScale = formationScale;
            formationTransform.anchoredPosition = formationPos;

            // The leader position comes from the ally formation type of the guild-battle battle
            // type, and it is the same number in both rounds.
            slot.IsLeader = (slot.PositionNumber == battleFormation.leader_pack_number);
            // Every slot starts hidden and inactive until a server reply fills it.
            slot.IsActive = false;
            slot.gameObject.SetActive(false);

            mFormationSlotList[i] = slot;
        }
    }

    private pb.guild.RivalCard GetEnemyCard(int positionNumber, List<pb.guild.RivalCard> pbFormation)
    {
        // A linear scan that returns the first card whose position matches, or null when that
        // position is empty.
        for (var i = 0; i < pbFormation.Count; i++)
        {
            pb.guild.RivalCard formation = pbFormation[i];
            if (positionNumber == formation.position_number)
                return formation;
        }
        return null;
    }

    private void GetLeaderFormation(out MonsterFormationInfo round1LeaderFormationInfo, out MonsterFormationInfo round2LeaderFormationInfo)
    {
        round1LeaderFormationInfo = null;
        round2LeaderFormationInfo = null;
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            // If the leader position is empty, that round's info stays null, and
            // GetLeaderSpellDesc turns null into the no-buff text.
            if (mFormationSlotList[i].IsLeader && mFormationSlotList[i].IsActive)
            {
                if (mFormationSlotList[i].RoundId == 1)
                    round1LeaderFormationInfo = mFormationSlotList[i].FormationInfo;
                else
                    round2LeaderFormationInfo = mFormationSlotList[i].FormationInfo;
            }
        }
    }

    private bool GetLeaderSpellDesc(MonsterFormationInfo leaderFormationInfo, out string roundSpellDesc)
    {
        if (leaderFormationInfo == null)
        {
            roundSpellDesc = DbcManager.GetUIText(UIText.text_no_buff);
            return false;
        }

        var cardBase = DbcManager.GetCard(leaderFormationInfo.TemplateId);
        // Awakened cards take their leader spell from the awakened data and others from the normal
        // data; a spell id of 0 means no leader skill.
        var cardData = leaderFormationInfo.Awakened ? cardBase.awakened_data : cardBase.normal_data;
        if (cardData.leader_spell_id == 0)
        {
            roundSpellDesc = DbcManager.GetUIText(UIText.text_no_buff);
            return false;
        }

        var leaderSpell = DbcManager.GetLeaderSpell(cardData.leader_spell_id);
        // born_star is 1-based: a card born at 3 stars reads born_star_param[2], which is shown as
        // a percent with at most one decimal.
        roundSpellDesc = string.Format(DbcManager.GetGlobalText(leaderSpell.desc_lang_id), common.Logic.Percent(leaderSpell.born_star_param[cardBase.born_star - 1], "0.#"));

        // The text is always set by this point. The return value is false for spells conditioned
        // on arena or dungeon and true for any other condition, and the bar receives it with the
        // text.
        switch (leaderSpell.condition)
        {
            case commdef.LEADER_SPELL_CONDITION.L_ARENA:
            case commdef.LEADER_SPELL_CONDITION.L_DUNGEON:
                return false;
            default:
                return true;
        }
    }

    private void RefreshLeaderSpellDesc()
    {
        MonsterFormationInfo round1LeaderFormationInfo;
        MonsterFormationInfo round2LeaderFormationInfo;
        GetLeaderFormation(out round1LeaderFormationInfo, out round2LeaderFormationInfo);

        string round1SpellDesc;
        var isRound1LeaderSpell = GetLeaderSpellDesc(round1LeaderFormationInfo, out round1SpellDesc);
        LeaderSpellDescBarRound1.Refresh(isRound1LeaderSpell, round1SpellDesc);

        string round2SpellDesc;
        var isRound2LeaderSpell = GetLeaderSpellDesc(round2LeaderFormationInfo, out round2SpellDesc);
        LeaderSpellDescBarRound2.Refresh(isRound2LeaderSpell, round2SpellDesc);
    }
}
