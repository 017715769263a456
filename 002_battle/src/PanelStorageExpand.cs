/*
 * Popup for buying more storage with gold or diamonds. OnPreStart rounds the current capacity up
 * to the next target, reads that target's gold and diamond costs from its StoreExpand row, and
 * shows the usage line (red when full) and the expansion text. Each buy handler closes the panel
 * and recomputes the cost from the current capacity. If the player cannot pay, it opens the
 * matching deficiency panel; otherwise it sends the expand request with use_gold and plays a
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using dbc = garravex;
using pb;

public class PanelStorageExpand : PanelPopupLarge
{
    public Text PanelName;
    public Text Content;
    public Button GoldExpandBtn;
    public Text GoldExpandBtnName;
    public Text GoldExpandCost;
    public Button DiamondExpandBtn;
    public Text DiamondExpandBtnName;
    public Text DiamondExpandCost;
    public Button CloseBtn;
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        // 数量确保是5的倍数
        int curMax = Data.PlayerDataMgr.User.BaseAttr.StorageCapacity;
        // For example, capacity 23 gives 5 - 3 + 23 = 25. An exact multiple such as 25 gives 5 - 0
        // + 25 = 30, a full step of 5.
        int targetMax = 5 - curMax % 5 + curMax;

        dbc.StoreExpand dbcStorageExpand = DbcManager.GetStorageExpand(targetMax);
        GoldExpandCost.text = dbcStorageExpand.gold_cost.ToString();
        DiamondExpandCost.text = dbcStorageExpand.diamond_cost.ToString();

        // The count turns red once stored cards reach or exceed capacity.
        Color contentColor = Data.PlayerDataMgr.User.CardId2StorageCardInfo.Count < curMax ? new Color(140.0f / 255, 156.0f / 255, 172.0f / 255) : Color.red;
        string subContent1 = "[" + UIUtility.EncodeColor(contentColor, string.Format(DbcManager.GetUIText(dbc.UIText.text_storage_space), Data.PlayerDataMgr.User.CardId2StorageCardInfo.Count, curMax)) + "]";
        // The expansion text is filled with a fixed 5 slots.
        string subContent2 = string.Format(DbcManager.GetUIText(dbc.UIText.popup_expand_bag_slot), 5);
        Content.text = UIUtility.EncodeColor(140, 156, 172, subContent1 + "\n" + subContent2);

        GoldExpandBtnName.text = DbcManager.GetUIText(dbc.UIText.btn_buy_with_gold);
        DiamondExpandBtnName.text = DbcManager.GetUIText(dbc.UIText.btn_buy_with_diamond);
    }

    protected override void OnStart()
    {
        GoldExpandBtn.onClick.AddListener(OnGoldExpandClick);
        DiamondExpandBtn.onClick.AddListener(OnDiamondExpandClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    private void OnGoldExpandClick()
    {
        GameUI.Close(DbcPanel.id);

        // 数量确保是5的倍数
        int curMax = Data.PlayerDataMgr.User.BaseAttr.StorageCapacity;
        int targetMax = 5 - curMax % 5 + curMax;

        dbc.StoreExpand dbcStorageExpand = DbcManager.GetStorageExpand(targetMax);
        // The panel is already closed above, so the deficiency panel opens in its place when gold
        // is short.
        if(Data.PlayerDataMgr.User.BaseAttr.Gold < dbcStorageExpand.gold_cost)
        {
            GameUI.Open(dbc.PanelId.gold_deficiency);
            return;
        }

        // The request carries only the currency choice, not the target capacity or the cost.
        Session.SendMessage(OPCODE.USER_C_EXPAND_STORAGE_CAPACITY, new pb.user.C_EXPAND_STORAGE_CAPACITY() { use_gold = true });
        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    private void OnDiamondExpandClick()
    {
        GameUI.Close(DbcPanel.id);

        // 数量确保是5的倍数
        int curMax = Data.PlayerDataMgr.User.BaseAttr.StorageCapacity;
        int targetMax = 5 - curMax % 5 + curMax;

        dbc.StoreExpand dbcStorageExpand = DbcManager.GetStorageExpand(targetMax);
        // Checks the diamond cost of the same StoreExpand row that the gold path uses.
        if (Data.PlayerDataMgr.User.BaseAttr.Diamond < dbcStorageExpand.diamond_cost)
        {
            GameUI.Open(dbc.PanelId.diamond_deficiency);
            return;
        }

        Session.SendMessage(OPCODE.USER_C_EXPAND_STORAGE_CAPACITY, new pb.user.C_EXPAND_STORAGE_CAPACITY() { use_gold = false });
        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
