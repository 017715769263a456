/*
 * Battle-end panel for secret battles that shows what a replay costs and checks that cost before
 * opening the secret formation panel. The cost comes from the secret battle entry found by the
 * card template's born star and the basement stored in battle data. It is shown as 0 while the
 * player's dungeon-free flag is set. The cost display is refreshed in Start and on each game
 * activity update.
 */
using UnityEngine.UI;

public class BattleEndAgainSecret : MonoBehaviourEx
{
    // Interface
    public Button BattleAgainBtn;
    public Text BattleAgainBtnName;
    public Digital BattleAgainCostDigital;

    public Button StopBtn;
    public Text StopBtnName;

    // Unity built-in methods

    private void Start()
    {
        this.RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);

        // Text
        BattleAgainBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_battle_again);
        StopBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_stop);

        // Btns
        BattleAgainBtn.gameObject.SetActive(true);
        StopBtn.gameObject.SetActive(true);

        BattleAgainBtn.onClick.AddListener(OnBattleAgainClick);
        StopBtn.onClick.AddListener(OnStopClick);

        // Passing null is fine because the handler reads only player and battle data.
        OnGameActivityUpdate(null);
    }

    private void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        if (Data.PlayerDataMgr.User.FreeMark.IsDungeonFree)
        {
            BattleAgainCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", 0);
        }
        else
        {
            garravex.Card dbcCard = DbcManager.GetCard(Data.BattleDataMgr.Data.SecretCardTemplateId);
            garravex.SecretBattle battle = DbcManager.GetSecretBattle(dbcCard.born_star, Data.BattleDataMgr.Data.SecretBasement);
            BattleAgainCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", battle.energy_cost);
        }
    }

    // Base methods

    private void OnBattleAgainClick()
    {
        // When the replay is not free, a player with less energy than the cost is sent to the
        // energy shortage panel instead; energy equal to the cost is enough.
        if (!Data.PlayerDataMgr.User.FreeMark.IsDungeonFree)
        {
            garravex.Card dbcCard = DbcManager.GetCard(Data.BattleDataMgr.Data.SecretCardTemplateId);
            garravex.SecretBattle battle = DbcManager.GetSecretBattle(dbcCard.born_star, Data.BattleDataMgr.Data.SecretBasement);
            if (Data.PlayerDataMgr.User.BaseAttr.Energy < battle.energy_cost)
            {
                GameUI.Open(garravex.PanelId.energy_deficiency);
                return;
            }
        }

        // The template id and basement passed here are the same values used to look up the cost.
        GameUI.Open(garravex.PanelId.battle_secret_formation, Data.BattleDataMgr.Data.SecretCardTemplateId, Data.BattleDataMgr.Data.SecretBasement);
    }

    private void OnStopClick()
    {
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }
}
