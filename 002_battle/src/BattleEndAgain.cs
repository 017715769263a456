/*
 * Battle-end panel that shows the player's current and maximum energy and offers three ways back
 * to the city scene. The energy text is set once in Start and again on each user update message.
 * The three buttons differ only in what they leave in the GameUICache battle jump before the city
 * loads: the map button keeps it as it is, the city button clears it, and the rune button sets it
 * to open the card panel's rune tab.
 */
using UnityEngine.UI;

public class BattleEndAgain : MonoBehaviourEx
{
    // Interface
    public Text Energy;

    public Button GotoMapBtn;
    public Text GotoMapBtnName;

    public Button GotoCityBtn;
    public Text GotoCityBtnName;
    
    public Button GotoRuneBtn;
    public Text GotoRuneBtnName;

    // Unity built-in methods

    private void Start()
    {
        this.RegisterProtocolEvent<pb.user.S_UPDATE>(pb.OPCODE.USER_S_UPDATE, OnUserUpdate);

        // Text
        GotoMapBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_return_map);
        GotoCityBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_return_city);
        GotoRuneBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_return_rune);

        // Event
        GotoMapBtn.onClick.AddListener(OnGotoMapClick);
        GotoCityBtn.onClick.AddListener(OnGotoCityClick);
        GotoRuneBtn.onClick.AddListener(OnGotoRuneClick);
        
        // Passing null is fine because the handler reads only player data, not the message.
        OnUserUpdate(null);
    }

    private void OnUserUpdate(pb.user.S_UPDATE msg)
    {
        Energy.text = string.Format("{0}/{1}", Data.PlayerDataMgr.User.BaseAttr.Energy, Data.PlayerDataMgr.User.BaseAttr.MaxEnergy);
    }
    // Base methods

    private void OnGotoMapClick()
    {
        // Unlike the city button, this leaves any existing BattleJump in place.
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }

    private void OnGotoCityClick()
    {
        Singleton<GameUICache>.Instance.BattleJump = null;
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }

    private void OnGotoRuneClick()
    {
        Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node() {PanelId = garravex.PanelId.card, ParamList = new object[] { garravex.PanelTableId.card_panel_table_rune } };
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }
}
