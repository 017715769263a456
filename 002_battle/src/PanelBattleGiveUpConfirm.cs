/*
 * Confirm popup for giving up a battle. OK closes the popup, then sends a give-up message with the
 * current stage index; Cancel only closes it.
 */
using pb;

public class PanelBattleGiveUpConfirm : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_give_up_battle));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        Session.SendMessage(OPCODE.BATTLE_C_GIVE_UP, new pb.battle.C_GIVE_UP
        {
            stage_index = Data.BattleDataMgr.CurrentStageIndex,
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
