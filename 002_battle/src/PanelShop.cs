/*
 * Tabbed shop window with a currency bar that is kept current from user-update messages. It opens
 * on the tab passed as its argument, or else on the first tab in sorted order.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelShop : PanelSheetNormal
{
    public Text PanelName;
    public Text Diamond;
    public Text Gold;
    public Text Energy;
    public Text ArenaTicket;
    public Text Glory;
    public Button CloseBtn;

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.user.S_UPDATE>(pb.OPCODE.USER_S_UPDATE, OnUserUpdate);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        CloseBtn.onClick.AddListener(OnCloseClick);

        // Fills the bar once right away. The handler ignores its message and reads player data, so
        // passing null works.
        OnUserUpdate(null);

        // A single argument is read as the tab id to open.
        if (ArgsLength == 1)
        {
            InvokeArgs<garravex.PanelTableId>(OnOpen);
        }
        else
        {
            OnOpen();
        }
    }

    void OnOpen()
    {
        System.Collections.Generic.List<garravex.PanelTable> sortList = SortDbcPanelTable(mDbcPanel.id);

        // Needs at least one table for this panel, because an empty list throws here.
        SetTableOn(sortList[0].id);
    }

    void OnOpen(garravex.PanelTableId tableId)
    {
        SetTableOn(tableId);
    }

    void OnUserUpdate(pb.user.S_UPDATE msg)
    {
        // "N0" adds group separators and drops decimals, so 12345 shows as 12,345 under an English
        // culture.
        Diamond.text = Data.PlayerDataMgr.User.BaseAttr.Diamond.ToString("N0");
        Gold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
        Energy.text = string.Format("{0}/{1}", Data.PlayerDataMgr.User.BaseAttr.Energy, Data.PlayerDataMgr.User.BaseAttr.MaxEnergy);
        ArenaTicket.text = string.Format("{0}/{1}", Data.PlayerDataMgr.User.BaseAttr.Ticket, Data.PlayerDataMgr.User.BaseAttr.MaxTicket);
        Glory.text = Data.PlayerDataMgr.User.BaseAttr.Glory.ToString();
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
