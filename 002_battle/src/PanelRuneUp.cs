/*
 * Large sheet popup for rune upgrading. It shows the panel title and the player's gold and rune
 * prefix stone balances, and it refreshes those balances on each user update. Opening stores the
 * given MixedRuneInfo in data and switches to the first tab in the sorted table order.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;

public class PanelRuneUp : PanelSheetPopupLarge
{
    public Text     PanelName;
    public Text     OwnGold;
    public Text     OwnRunePrefixStone;
    public Button   CloseBtn;

    #region 幻象和面板的和处理

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        // The balances are filled once before start, so the labels are correct before any S_UPDATE
        // arrives.
        OnUserUpdate(null);
    }

    protected override void OnBegin()
    {
        RegisterProtocolEvent<user.S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);

        CloseBtn.onClick.AddListener(OnCloseClick);

        InvokeArgs<MixedRuneInfo>(OnOpen);
    }
    #endregion
    #region 消息
    void OnOpen(MixedRuneInfo runeInfo)
    {
        // The rune is stored in data before the tab switch so the newly shown tab can read it.
        data = runeInfo;
        SetTableOn(SortDbcPanelTable(mDbcPanel.id)[0].id);
    }

    void OnUserUpdate(user.S_UPDATE msg)
    {
        // "N0" adds group separators and drops decimals, so 1234567 shows as 1,234,567 in an en-US
        // culture.
        OwnGold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
        OwnRunePrefixStone.text = Data.PlayerDataMgr.User.BaseAttr.RunePrefixStone.ToString("N0");
    }

    #endregion

    #region 事件
    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }

   
    #endregion
}
