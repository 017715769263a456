/*
 * Shows the revive prompt with its diamond cost and turns the player's choice into a revive or
 * no-revive request to the server. The battle and cost come in through InvokeArgs when the panel
 * opens. The two server replies then move the battle on. A successful revive closes the panel and
 * switches the battle to the revive-success procedure. A no-revive reply switches it to waiting
 * for settlement.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗复活
/// </summary>
public class PanelBattleRevive : PanelConfirm
{
    public Text ReviveCost;

    /// <summary>
    /// 战斗场景指针
    /// </summary>
    private battle.Battle mBattle;

    /// <summary>
    /// 钻石
    /// </summary>
    private int mCost;


    //=================================================================================================================
    protected override void OnBegin()
    {
        // Both replies use mBattle, so they rely on OnOpen having stored the battle before any
        // reply comes in.
        RegisterProtocolEvent<pb.battle.S_REVIVE>(pb.OPCODE.BATTLE_S_REVIVE, OnRevive);
        RegisterProtocolEvent<pb.battle.S_NOT_REVIVE>(pb.OPCODE.BATTLE_S_NOT_REVIVE, OnNotRevive);

        SetContent(DbcManager.GetUIText(garravex.UIText.popup_revive_to_continue));
        // The battle and the diamond cost are the arguments the panel was opened with.
        InvokeArgs<battle.Battle, int>(OnOpen);
    }

    private void OnOpen(battle.Battle battle, int cost)
    {
        mBattle = battle;
        mCost = cost;

        ReviveCost.text = mCost.ToString();
    }

    /// <summary>
    /// 复活应答
    /// </summary>
    /// <param name="msg"></param>
    private void OnRevive(pb.battle.S_REVIVE msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_REVIVE.ERROR_CODE.OK:
                // The panel closes only on an OK reply, so sending the request does not close it.
                GameUI.Close(DbcPanel.id);
                mBattle.SwitchProcedure(new battle.BattleProcedureReviveSuccess(mBattle));
                break;
            case pb.battle.S_REVIVE.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                // The panel stays open after this alert, so the player can still confirm again or
                // cancel.
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_diamond_not_enough));
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("复活失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void OnNotRevive(pb.battle.S_NOT_REVIVE msg)
    {
        GameUI.Close(DbcPanel.id);
        mBattle.SwitchProcedure(new battle.BattleProcedureWaitSettle(mBattle));
    }

    protected override void OnOkClick()
    {
        // This check runs on the client before anything is sent. For example, with a cost of 50
        // and 30 diamonds it opens the deficiency panel and returns. With exactly 50 diamonds the
        // request goes out.
        if (mCost > Data.PlayerDataMgr.User.BaseAttr.Diamond)
        {
            GameUI.Open(garravex.PanelId.diamond_deficiency);
            return;
        }

        Session.SendMessage(pb.OPCODE.BATTLE_C_REVIVE, new pb.battle.C_REVIVE());

        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    protected override void OnCancelClick()
    {
        // The panel is not closed here; OnNotRevive closes it once the server answers.
        Session.SendMessage(pb.OPCODE.BATTLE_C_NOT_REVIVE, new pb.battle.C_NOT_REVIVE());
    }
}
