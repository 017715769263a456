/*
 * Battle-end panel for dungeons with two buttons that are always shown. Replay opens the dungeon
 * formation panel for the same battle id, and stop loads the city scene.
 */
using UnityEngine.UI;

public class BattleEndAgainDungeon : MonoBehaviourEx
{
    // Interface
    public Button BattleAgainBtn;
    public Text BattleAgainBtnName;

    public Button StopBtn;
    public Text StopBtnName;

    // Unity built-in methods

    private void Start()
    {
        // Text
        BattleAgainBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_battle_again);
        StopBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_stop);

        // Btns
        BattleAgainBtn.gameObject.SetActive(true);
        StopBtn.gameObject.SetActive(true);

        BattleAgainBtn.onClick.AddListener(OnBattleAgainClick);
        StopBtn.onClick.AddListener(OnStopClick);
    }

    // Base methods

    private void OnBattleAgainClick()
    {
        // The battle id is taken from the battle data that is still held, so the replay repeats
        // the same dungeon.
        GameUI.Open(garravex.PanelId.battle_dungeon_formation, Data.BattleDataMgr.Data.BattleId);
    }

    private void OnStopClick()
    {
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }
}
