/*
 * Abstract base for a card-purchase popup. It labels and wires the Buy, Cancel and Ok buttons and
 * leaves setup and the Buy action to subclasses through OnPreBegin, OnBegin and OnBuyClick. Cancel
 * and Ok both close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class PanelShopBuyCard : PanelPopupLarge
{
    public BaseCardDetail CardDetail;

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

        // Subclass setup runs after the labels are set, so it can overwrite them.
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
