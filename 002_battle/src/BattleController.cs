/*
 * Runs a battle scene. On start it listens for the server's interrupt message and for panel open
 * and close events, then wraps BattleUI in a battle.Battle and switches it to its battle-start
 * procedure. The battle is advanced every frame, and on quit it is uninitialised and dropped, so
 * OnUpdate stops driving it.
 */
using UnityEngine;
using static Data;
using pb;
public class BattleController : LevelController
{
    public BattleUI BattleUI;
    private NewbieGuider mNewbieGuider;
    private battle.Battle mBattle;
    protected override void OnAwake()
    {
        Reconnecter.NeedWaitPong = true;
    }
    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.battle.S_INTERRUPT>(OPCODE.BATTLE_S_INTERRUPT, OnBattleInterrupt);
        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelOpen, OnPanelOpen);
        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);
        mBattle = new battle.Battle(BattleUI);
        mBattle.SwitchProcedure(new battle.BattleProcedureBattleStart(mBattle));

    }

    protected override void OnUpdate()
    {
        if (mBattle != null)
        {
            mBattle.FrameProcess();
        }
    }

    protected override void OnQuit()
    {
        if (mBattle != null)
        {
            mBattle.Uninit();
            mBattle = null;
        }
    }
    private void OnBattleInterrupt(pb.battle.S_INTERRUPT msg)
    {
        // The interrupt type is stored in BattleDataMgr before the interrupt panel opens, and it
        // is also handed to that panel as its only argument.
        BattleDataMgr.InterruptType = msg.interrupt_type; 
        GameUI.Open(garravex.PanelId.battle_interrupt, new object[] {msg.interrupt_type});
    }

    private void OnPanelOpen(garravex.PanelId panelId)
    {
        garravex.Panel panel = DbcManager.GetPanel(panelId);
        if (panel.is_full_screen)
        {
            BattleUI.Container.SetActive(false);
        }

    }

    private void OnPanelClose(garravex.PanelId panelId)
    {
        // The battle UI comes back only when GameUI reports no full-screen panel open, so closing
        // one of two stacked full-screen panels leaves it hidden.
        if (!GameUI.IsAnyPanelFullScreen())
        {
            BattleUI.Container.SetActive(true);
        }
    }
}
