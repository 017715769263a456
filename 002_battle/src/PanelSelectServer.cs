/*
 * Server picker popup. One toggle is built for each ServerId from us up to, but not including,
 * max, with the current server preselected; turning a toggle on records its id. OK closes this
 * popup and, only when the choice differs from the current server, opens select_server_confirm
 * with it.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;
using garravex;

public class PanelSelectServer : PanelPopupLarge
{
    public Text PanelName;
    public UIToggleGroup ToggleGroup;
    public RectTransform ServerToggleParent;
    public Button OkBtn;
    public Text OkBtnName;
    public Button CloseBtn;

    private ServerId mSelectedServerId;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
        mSelectedServerId = common.Logic.GetCurrentServerId();
        BuildServerCell();
    }

    private void BuildServerCell()
    {
        UIToggleGroup serverToggleGroup = ServerToggleParent.GetComponent<UIToggleGroup>();
        Object serverToggle = ResourceManager.Load("Prefab/City/Setting", "ServerToggle");
        // max is an end marker and gets no toggle.
        for (ServerId serverId = ServerId.us; serverId < ServerId.max; ++serverId)
        {
            GameObject barServerToggle = Instantiate(serverToggle) as GameObject;
            barServerToggle.transform.SetParent(ServerToggleParent);
            barServerToggle.transform.localScale = Vector3.one;
            UIToggle toggle = barServerToggle.GetComponent<UIToggle>();
            toggle.group = serverToggleGroup;
            toggle.data = serverId;
            toggle.isOn = mSelectedServerId == serverId;
            toggle.onValueChanged.AddListener(OnValueChanged);
            toggle.onLocked.AddListener(OnServerLocked);
            toggle.SetName(common.Logic.GetServerName(serverId));
        }
    }

    private void OnValueChanged(bool value, object data)
    {
        // Only turn-on events update the choice; turn-off events from the group are ignored.
        if (value)
            mSelectedServerId = (ServerId)data;
    }

    private void OnServerLocked(object data)
    {
        GameUI.Open(PanelId.alert, "暂未开放");
    }

    private void OnOkClick()
    {
        // The popup closes before the comparison, so picking the current server just dismisses it.
        GameUI.Close(DbcPanel.id);
        // Compared against a fresh read of the current server, not the value read in OnStart.
        ServerId curServerId = common.Logic.GetCurrentServerId();
        if (curServerId != mSelectedServerId)
        {
            GameUI.Open(PanelId.select_server_confirm, mSelectedServerId);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
