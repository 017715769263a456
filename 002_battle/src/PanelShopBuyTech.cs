/*
 * Abstract base for a tech-purchase popup. It labels and wires the Buy, Cancel and Ok buttons,
 * then defers setup to OnPreBegin and OnBegin and the purchase to OnBuyClick in subclasses. The
 * subclasses also fill the name, level, icon and level-description fields. Cancel and Ok both
 * close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class PanelShopBuyTech : PanelPopupLarge
{
    public Text PanelName;
    public Text TechLevel;
    public Image TechIcon;
    public Text Description;
    public Text CurrentLevelDesc;
    public Text NextLevelDesc;

    public Button BuyBtn;
    public Text BuyBtnName;
    public Button CancelBtn;
    public Text CancelBtnName;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnPreStart()
    {
        BuyBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_buy);
        CancelBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_cancel);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        OnPreBegin();
    }

    protected override void OnStart()
    {
        BuyBtn.onClick.AddListener(OnBuyClick);
        CancelBtn.onClick.AddListener(OnCancelClick);
        OkBtn.onClick.AddListener(OnOkClick);

        OnBegin();
    }

    protected abstract void OnPreBegin();
    protected abstract void OnBegin();
    protected abstract void OnBuyClick();

    void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
