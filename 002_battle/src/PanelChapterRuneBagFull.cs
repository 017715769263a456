/*
 * Confirmation popup shown before a chapter battle whose loot is a rune, when the rune bag is
 * full. It receives the battle id, the built formation and the formation to save as open
 * arguments. On OK it sends the chapter start request itself and saves the formation; cancel only
 * closes this popup.
 */
using garravex;
using pb;
using pb.battle;
using pb.common;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelChapterRuneBagFull : PanelConfirm
{
    private int mBattleId;
    private List<FormationInfo> mFormationInfo;
    private List<int> mFormation;

    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(UIText.popup_rune_bag_full_cannot_get_rune));
        // The fixed message is set first; the open arguments then arrive through OnOpen.
        this.InvokeArgs<int, List<FormationInfo>, List<int>>(OnOpen);
    }

    private void OnOpen(int battleId, List<FormationInfo> formationInfo, List<int> formation)
    {
        mBattleId = battleId;
        mFormationInfo = formationInfo;
        mFormation = formation;
    }

    protected override void OnOkClick()
    {
        C_BATTLE_START_CHAPTER request = new C_BATTLE_START_CHAPTER();
        request.battle_id = mBattleId;

        // Aid entries carry the helper's user id instead of a card id; other entries carry the
        // player's card id.
        for (int i = 0; i < mFormationInfo.Count; ++i)
        {
            pb.common.FormationInfo formationInfo;
            if (mFormationInfo[i].IsAid)
            {
                formationInfo = new pb.common.FormationInfo()
                {
                    is_aid = true,
                    position_number = mFormationInfo[i].PositionNumber,
                    aid_user_id = mFormationInfo[i].AidId
                };
            }
            else
            {
                formationInfo = new pb.common.FormationInfo()
                {
                    position_number = mFormationInfo[i].PositionNumber,
                    card_id = mFormationInfo[i].CardId
                };
            }

            request.formation.Add(formationInfo);
        }

        Session.SendMessage(OPCODE.BATTLE_C_BATTLE_START_CHAPTER, request);

        GamePrefs.SaveChapterFormation(mFormation);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
