/*
 * Abstract base for a summon-scroll purchase popup. Subclasses call Refresh with a scroll type and
 * count. Refresh looks up the summon row and shows its name and description, either an icon with a
 * count badge or a card-piece slot, and, for scrolls that need several copies, how many the player
 * holds. The buttons are labelled, wired and handed to subclass hooks as in the other shop popups.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class PanelShopBuyScroll : PanelPopupLarge
{
    public Text PanelName;
    public Image ScrollIcon;
    public Text ScrollCount;
    public CardPieceSlot CardPieceSlot;
    public Text Description;

    public Text OwnCountText;
    public Text OwnCount;

    public Button BuyBtn;
    public Text BuyBtnName;
    public Button CancelBtn;
    public Text CancelBtnName;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnPreStart()
    {
        OwnCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
        // The own-count row is hidden by default, and Refresh shows it only for scrolls whose
        // need_count is above 1.
        OwnCount.transform.parent.gameObject.SetActive(false);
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

    protected void Refresh(commdef.SCROLL_TYPE scrollType, int scrollCount)
    {
        garravex.Summon dbcSummon = DbcManager.GetSummon(scrollType);

        PanelName.text = DbcManager.GetGlobalText(dbcSummon.name_lang_id);

        switch (scrollType)
        {
            // This type is drawn with the card-piece slot in place of the icon and badge, and
            // scrollCount goes to the slot.
            case commdef.SCROLL_TYPE.SCROLL_PIECE_IFRIT:
                {
                    ScrollIcon.gameObject.SetActive(false);
                    ScrollCount.gameObject.SetActive(false);
                    CardPieceSlot.gameObject.SetActive(true);
                    CardPieceSlot.Refresh(scrollType, 0, true, scrollCount);
                }
                break;

            default:
                {
                    ScrollIcon.gameObject.SetActive(true);
                    CardPieceSlot.gameObject.SetActive(false);

                    ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);

                    // A single scroll gets no badge, while 3 shows "x3".
                    if (scrollCount > 1)
                    {
                        ScrollCount.gameObject.SetActive(true);
                        ScrollCount.text = "x" + scrollCount;
                    }
                    else
                    {
                        ScrollCount.gameObject.SetActive(false);
                    }
                }
                break;
        }

        Description.text = DbcManager.GetGlobalText(dbcSummon.desc_lang_id);

        if (dbcSummon.need_count > 1)
        {
            OwnCount.transform.parent.gameObject.SetActive(true);

            int have = 0;
            // TryGetValue leaves have at 0 when the player holds none, so the row reads "0/5";
            // holding 2 of 5 reads "2/5".
            Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out have);
            OwnCount.text = string.Format("{0}/{1}", have, dbcSummon.need_count);
        }
    }

    void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
