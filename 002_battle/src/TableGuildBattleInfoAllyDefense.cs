/*
 * Shows one guild member's defense formation for two rounds, along with each round's leader skill.
 * OnStart creates a hidden slot under every round parent, each tagged with its round, position and
 * leader flag. When the sheet's member id is the player's own, the slots are filled from local
 * data. For any other member, OnTableShow asks the server, and OnQueryAllyFormation fills the
 * slots when the reply's member id matches. After the slots are filled, the leader bars are
 * refreshed from whichever leader slots are active.
 */
using UnityEngine;

/// <summary>
/// 牌桌: 公会成员防守信息
/// </summary>
public class TableGuildBattleInfoAllyDefense : PanelTable
{
    // 格子
    public RectTransform[] FormationSlotRound1Parent;
    public RectTransform[] FormationSlotRound2Parent;
    // 队长技能
    public LeaderSpellDescriptionBar LeaderSpellDescBarRound1;
    public LeaderSpellDescriptionBar LeaderSpellDescBarRound2;

    // 守护阵容
    GuildBattleAllyFormationSlot[] mFormationSlotList;

    #region 系统函数
    protected override void OnStart()
    {
        // 协议
        RegisterProtocolEvent<pb.guild.S_QUERY_MEMBER_FORMATION>(pb.OPCODE.GUILD_S_QUERY_MEMBER_FORMATION, OnQueryAllyFormation);

        // 创建阵容格子
        BuildFormationSlot();

        // 刷新
        RefreshMyFormation();
        // This runs after RefreshMyFormation because GetLeaderCard reads the IsActive flags that
        // the formation refresh sets on each slot.
        RefreshLeaderSpellDesc();
    }

    protected override void OnTableShow()
    {
        // The sheet data holds the viewed member's id. The player's own formation is already shown
        // from local data, so no query is sent for it.
        long addressee = (long)m_Sheet.data;
        if (addressee != Data.PlayerDataMgr.User.Id)
        {
            // 发送查询请求
            Session.SendMessage(pb.OPCODE.GUILD_C_QUERY_MEMBER_FORMATION, new pb.guild.C_QUERY_MEMBER_FORMATION() { member_id = addressee });
        }
    }
    #endregion

    #region 事件响应
    void OnQueryAllyFormation(pb.guild.S_QUERY_MEMBER_FORMATION msg)
    {
        switch (msg.error_code)
        {
            case pb.guild.S_QUERY_MEMBER_FORMATION.ERROR_CODE.OK:
                {
                    // Replies that lack a member id, or that belong to a member other than the one
                    // this sheet shows, are ignored.
                    if (msg.member_idSpecified && (long)m_Sheet.data == msg.member_id)
                    {
                        for (int i = 0; i < mFormationSlotList.Length; ++i)
                        {
                            // Each slot picks the round list that matches its RoundId and looks up
                            // its own position in it; when nothing is found there the slot is
                            // hidden.
                            var memberCard = GetAllyCard(mFormationSlotList[i].PositionNumber, mFormationSlotList[i].RoundId == 1 ? msg.round_1 : msg.round_2);
                            if (null == memberCard)
                            {
                                mFormationSlotList[i].IsActive = false;
                                mFormationSlotList[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                mFormationSlotList[i].IsActive = true;
                                mFormationSlotList[i].gameObject.SetActive(true);
                                mFormationSlotList[i].Refresh(BuildCard(memberCard));
                            }
                        }
                        // The leader bars are refreshed only after every slot's active state has
                        // been set from the reply.
                        RefreshLeaderSpellDesc();
                    }
                }
                break;
            // Only the success case updates slots; the error cases show an alert and leave the
            // previous contents on screen.
            case pb.guild.S_QUERY_MEMBER_FORMATION.ERROR_CODE.MEMBER_NOT_EXISTS:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_queried_guild_member_not_exsit));
                }
                break;
            case pb.guild.S_QUERY_MEMBER_FORMATION.ERROR_CODE.SELF_NOT_IN_GUILD:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_in_guild));
                }
                break;
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("查询成员公会防守阵容失败，错误码：" + msg.error_code);
                }
                break;
        }
    }
    #endregion

    void BuildFormationSlot()
    {
        // The leader position comes from the ally formation config of the guild battle type and is
        // used for both rounds.
        var battleType = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_GUILD_BATTLE);
        var battleInfo = DbcManager.GetBattleFormation(battleType.ally_formation_type);
        // One slot is made per parent transform across both rounds.
        mFormationSlotList = new GuildBattleAllyFormationSlot[FormationSlotRound1Parent.Length + FormationSlotRound2Parent.Length];
        var localScale = Vector3.one;
        var localPos2d = Vector2.zero;
        var prefabCatdImg = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleAllyFormationSlot");
        for (int i = 0; i < mFormationSlotList.Length; i++)
        {
            var cardGo = Instantiate(prefabCatdImg) as GameObject;
            var slot = cardGo.GetComponent<GuildBattleAllyFormationSlot>();
            var rectTrans = cardGo.transform as RectTransform;
            RectTransform parent;
            if (i < FormationSlotRound1Parent.Length)
            {
                parent = FormationSlotRound1Parent[i];
                slot.RoundId = 1;
                // Positions are 1-based within each round. For example, with 5 round-1 parents, i
                // = 6 becomes round 2, position 2.
                slot.PositionNumber = i + 1;
            }
            else
            {
                parent = FormationSlotRound2Parent[i - FormationSlotRound1Parent.Length];
                slot.RoundId = 2;
                slot.PositionNumber = i - FormationSlotRound1Parent.Length + 1;
            }
            rectTrans.SetParent(parent);
            rectTrans.localScale = localScale;
            // Resetting the scale and the anchored position makes each slot sit on its parent's
            // anchor after re-parenting.
            rectTrans.anchoredPosition = localPos2d;
            // In each round, the slot whose position equals the configured leader position is
            // marked as the leader.
            slot.IsLeader = (slot.PositionNumber == battleInfo.leader_pack_number);
            slot.IsActive = false;
            // Slots start hidden and inactive until a formation fills them.
            slot.gameObject.SetActive(false);
            mFormationSlotList[i] = slot;
        }
    }

    void RefreshMyFormation()
    {
        // For other members the slots stay empty until the server reply arrives.
        if ((long)m_Sheet.data != Data.PlayerDataMgr.User.Id)
        {
            return;
        }

        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            // Round 1 slots read DefenseFormationRound1 and round 2 slots read
            // DefenseFormationRound2 from the player's guild info.
            var card = GetFormationCard(mFormationSlotList[i].PositionNumber, mFormationSlotList[i].RoundId == 1 ? Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1 : Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2);
            if (null == card)
            {
                mFormationSlotList[i].IsActive = false;
                mFormationSlotList[i].gameObject.SetActive(false);
            }
            else
            {
                mFormationSlotList[i].IsActive = true;
                mFormationSlotList[i].gameObject.SetActive(true);
                mFormationSlotList[i].Refresh(card);
            }
        }
    }

    CardInfo BuildCard(pb.guild.MemberCard pbMemberCard)
    {
        common.Logic.CheckId(pbMemberCard.template_id);

        var slotId2RuneInfo = new System.Collections.Generic.Dictionary<commdef.RUNE_SLOT, RuneInfo>();
        // Runes are keyed by their slot position; Dictionary.Add throws if two runes in the reply
        // share a position.
        for (int i = 0; i < pbMemberCard.rune.Count; i++)
        {
            slotId2RuneInfo.Add(pbMemberCard.rune[i].data.position, ServerMessageHandler.BuildRune(pbMemberCard.rune[i]));
        }
        // Builds a local CardInfo from the server card, with base and extra stats copied field by
        // field, so slot rendering works the same as for the player's own cards.
        return new CardInfo()
        {
            TemplateId = pbMemberCard.template_id,
            Star = pbMemberCard.star,
            Awakened = pbMemberCard.awakened,
            Level = pbMemberCard.level,
            BaseAttr = new CardInfo.Attr()
            {
                Hp = pbMemberCard.base_attr.hp,
                Attack = pbMemberCard.base_attr.attack,
                Defense = pbMemberCard.base_attr.defense,
                Speed = pbMemberCard.base_attr.speed,
                CritRate = pbMemberCard.base_attr.crit_rate,
                CritDamage = pbMemberCard.base_attr.crit_damage,
                Resistance = pbMemberCard.base_attr.resistance,
                Accuracy = pbMemberCard.base_attr.accuracy
            },
            ExtraAttr = new CardInfo.Attr()
            {
                Hp = pbMemberCard.extra_attr.hp,
                Attack = pbMemberCard.extra_attr.attack,
                Defense = pbMemberCard.extra_attr.defense,
                Speed = pbMemberCard.extra_attr.speed,
                CritRate = pbMemberCard.extra_attr.crit_rate,
                CritDamage = pbMemberCard.extra_attr.crit_damage,
                Resistance = pbMemberCard.extra_attr.resistance,
                Accuracy = pbMemberCard.extra_attr.accuracy
            },
            Spell1Level = pbMemberCard.spells.spell_level_1,
            Spell2Level = pbMemberCard.spells.spell_level_2,
            Spell3Level = pbMemberCard.spells.spell_level_3,
            RuneSlotId2RuneInfo = slotId2RuneInfo
        };
    }

    pb.guild.MemberCard GetAllyCard(int positionNumber, System.Collections.Generic.List<pb.guild.MemberCard> pbFormation)
    {
        for (int i = 0; i < pbFormation.Count; i++)
        {
            var matermentSlot = pbFormation[i];
            if (positionNumber == matermentSlot.position_number)
            {
                return matermentSlot;
            }
        }
        // Null means that position is empty in this round, and the caller hides the slot.
        return null;
    }

    CardInfo GetFormationCard(int positionNumber, System.Collections.Generic.List<FormationInfo> formationInfoList)
    {
        for (int i = 0; i < formationInfoList.Count; i++)
        {
            var matermentSlot = formationInfoList[i];
            if (positionNumber == matermentSlot.PositionNumber)
            {
                CardInfo card;
                // If the card id is not in the player's bag, TryGetValue leaves card null and the
                // slot is hidden.
                Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(matermentSlot.CardId, out card);
                return card;
            }
        }
        return null;
    }

    void GetLeaderCard(out CardInfo round1LeaderCard, out CardInfo round2LeaderCard)
    {
        round1LeaderCard = null;
        round2LeaderCard = null;

        // Only active leader slots count; if a round has several, the last one in the array wins.
        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            if (mFormationSlotList[i].IsLeader && mFormationSlotList[i].IsActive)
            {
                if (1 == mFormationSlotList[i].RoundId)
                {
                    round1LeaderCard = mFormationSlotList[i].MemberCard;
                }
                else
                {
                    round2LeaderCard = mFormationSlotList[i].MemberCard;
                }
            }
        }
    }

    bool GetLeaderSpellDesc(CardInfo leaderCard, out string roundSpellDesc)
    {
        // With no leader card, the "no buff" text is still returned so the bar has something to
        // show.
        if (null == leaderCard)
        {
            roundSpellDesc = DbcManager.GetUIText(garravex.UIText.text_no_buff);
            return false;
        }

        // 单位描述
        var dbcCard = DbcManager.GetCard(leaderCard.TemplateId);
        var cardAttr = leaderCard.Awakened ? dbcCard.awakened_data : dbcCard.normal_data;
        // A leader spell id of 0 means the card's normal or awakened data has no leader skill.
        if (0 == cardAttr.leader_spell_id)
        {
            roundSpellDesc = DbcManager.GetUIText(garravex.UIText.text_no_buff);
            return false;
        }

        var dbcLeaderSpell = DbcManager.GetLeaderSpell(cardAttr.leader_spell_id);
        // The parameter is picked by the card's birth star; for example, born_star 3 reads
        // born_star_param[2], which is formatted as a percent with at most one decimal.
        roundSpellDesc = string.Format(DbcManager.GetGlobalText(dbcLeaderSpell.desc_lang_id), common.Logic.Percent(dbcLeaderSpell.born_star_param[dbcCard.born_star - 1], "0.#"));
        // Skills limited to the arena or to dungeons still get their description but are reported
        // as inactive, since the condition does not cover guild battles.
        switch (dbcLeaderSpell.condition)
        {
            case commdef.LEADER_SPELL_CONDITION.L_ARENA:
            case commdef.LEADER_SPELL_CONDITION.L_DUNGEON:
                return false;
        }
        return true;
    }

    void RefreshLeaderSpellDesc()
    {
        // 队长技能
        CardInfo leaderCard1, leaderCard2;
        GetLeaderCard(out leaderCard1, out leaderCard2);
        // Each round is handled on its own, so one round can show an active skill while the other
        // shows "no buff".
        string spellDesc1;
        bool isActive1 = GetLeaderSpellDesc(leaderCard1, out spellDesc1);
        LeaderSpellDescBarRound1.Refresh(isActive1, spellDesc1);

        string spellDesc2;
        bool isActive2 = GetLeaderSpellDesc(leaderCard2, out spellDesc2);
        LeaderSpellDescBarRound2.Refresh(isActive2, spellDesc2);
    }
}
