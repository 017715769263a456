/*
 * Confirms entry into a rune-looting dungeon battle while the rune bag is full. OnOpen stores the
 * dungeon type, battle id and both forms of the formation. OK rebuilds the start request from the
 * stored slots, sends it and saves the formation under that dungeon type; cancel only closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelDungeonRuneBagFull : PanelConfirm
{
    private commdef.DUNGEON_TYPE mDungeonType;
    private int mBattleId;
    private List<FormationInfo> mFormationInfo;
    private List<int> mFormation;

    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_rune_bag_full_cannot_get_rune));

        InvokeArgs(new Callback<commdef.DUNGEON_TYPE, int, List<FormationInfo>, List<int>>(OnOpen));
    }

    private void OnOpen(commdef.DUNGEON_TYPE dungeonType, int battleId, List<FormationInfo> formationInfo, List<int> formation)
    {
        mDungeonType = dungeonType;
        mBattleId = battleId;
        mFormationInfo = formationInfo;
        mFormation = formation;
    }

    protected override void OnOkClick()
    {
        pb.battle.C_BATTLE_START_DUNGEON msg = new pb.battle.C_BATTLE_START_DUNGEON();
        msg.battle_id = mBattleId;
        for (int i = 0; i < mFormationInfo.Count; ++i)
        {
            pb.common.FormationInfo formationInfo;
            // Every slot carries its position. Aid slots add the aid flag and the helper's user
            // id, while own slots add the card id.
            if (mFormationInfo[i].IsAid)
            {
                formationInfo = new pb.common.FormationInfo()
                {
                    is_aid = true,
                    position_number = mFormationInfo[i].PositionNumber,
                    aid_user_id = mFormationInfo[i].AidId,
                };
            }
            else
            {
                formationInfo = new pb.common.FormationInfo()
                {
                    position_number = mFormationInfo[i].PositionNumber,
                    card_id = mFormationInfo[i].CardId,
                };
            }
            msg.formation.Add(formationInfo);
        }
        Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_DUNGEON, msg);

        // mFormation is the saved form of the same line-up; it replaces whatever was stored for
        // this dungeon type.
        GamePrefs.SaveDungeonFormation(mDungeonType, mFormation);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
