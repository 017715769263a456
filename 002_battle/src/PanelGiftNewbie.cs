/*
 * A popup for the newbie pay activity that uses exactly two prebuilt gift cells. The activity is
 * the first newbie-type activity the player holds, and if there is none, both OnPreStart and the
 * update handler close the panel. OnStart builds the cells and then runs the update handler once
 * with a null message. On that call and every later server update, one cell is shown for each
 * valid gift and the rest are hidden.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
using pb;

public class PanelGiftNewbie : PanelPopupLarge
{
    public Text PanelName;
    public Text BuyInstruction;
    public RectTransform GiftCellParent;
    public Button CloseBtn;
    /// <summary>
    /// Fixed at two, so any valid gifts beyond the second are not shown.
    /// </summary>
    private NewbieGiftCell[] mNewbieGiftCells = new NewbieGiftCell[2];

    protected override void OnPreStart()
    {
        garravex.PayActivity dbcPayActivity = GetDbcPayActivity();
        if (dbcPayActivity == null)
        {
            OnCloseClick();
            return;
        }
        
        PanelName.text = DbcManager.GetGlobalText(dbcPayActivity.name_lang_id);

        string buyTimesText = string.Format(DbcManager.GetUIText(garravex.UIText.text_gift_xxx_buy_times_limit),
            UIUtility.EncodeColor(156, 210, 212, dbcPayActivity.buy_limit_count.ToString()));
        BuyInstruction.text = UIUtility.EncodeColor(140, 156, 172, buyTimesText);
    }
    
    protected override void OnStart()
    {
        this.RegisterProtocolEvent<activity.S_PAY_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE,
            OnPayActivityUpdate);
        CloseBtn.onClick.AddListener(OnCloseClick);

        BuildNewbieGiftCell();
        // The handler does not read its message, so null is passed to run the first fill. This
        // needs the cells built by the call just above.
        OnPayActivityUpdate(null);
    }

    private void OnPayActivityUpdate(activity.S_PAY_ACTIVITY_UPDATE msg)
    {
        garravex.PayActivity dbcPayActivity = GetDbcPayActivity();
        if (dbcPayActivity == null)
        {
            OnCloseClick();
            return;
        }

        System.Collections.Generic.List<garravex.PayActivity.Gift> validGiftList =
            common.Logic.GetPayActivityValidGift(dbcPayActivity);
        for (int i = 0; i < mNewbieGiftCells.Length; i++)
        {
            if (i < validGiftList.Count)
            {
                mNewbieGiftCells[i].gameObject.SetActive(true);
                mNewbieGiftCells[i].Refresh(dbcPayActivity, validGiftList[i]);
            }
            else
            {
                mNewbieGiftCells[i].gameObject.SetActive(false);
            }
        }
    }

    private garravex.PayActivity GetDbcPayActivity()
    {
        // Returns the first newbie or newbie_submit activity in the map's enumeration order. If
        // the player holds several, that order decides which one is used.
        foreach (var kv in PlayerDataMgr.User.PayActivityId2Info)
        {
            garravex.PayActivity dbcPayActivity = DbcManager.GetPayActivity(kv.Key);
            if (dbcPayActivity.type == garravex.PayActivityType.newbie ||
                dbcPayActivity.type == garravex.PayActivityType.newbie_submit)
            {
                return dbcPayActivity;
            }
        }
        return null;
    }

    private void BuildNewbieGiftCell()
    {
        Object prefab = ResourceManager.Load("Prefab/City/GiftPackage", "NewbieGiftCell");
        Vector3 localScale = Vector3.one;
        for (int i = 0; i < mNewbieGiftCells.Length; i++)
        {
            GameObject cell = (GameObject) Instantiate(prefab);
            cell.transform.SetParent(GiftCellParent);
            // SetParent keeps the world position by default, which can change the local scale, so
            // the scale is reset to one.
            cell.transform.localScale = localScale;
            mNewbieGiftCells[i] = cell.GetComponent<NewbieGiftCell>();
        }
    }
    
    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
