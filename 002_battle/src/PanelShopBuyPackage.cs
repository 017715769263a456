/*
 * Abstract base for a gift-package purchase popup. A subclass calls SetPackage with a gift id.
 * SetPackage fills the name, icon and description from the package table, resets the buttons to
 * Buy and Cancel, and lays the package's items onto the fixed array of item bars. OnPreStart and
 * OnStart label and wire the buttons and then hand over to the subclass hooks. The subclass
 * supplies Buy, while Cancel and Ok close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public abstract class PanelShopBuyPackage : PanelPopupLarge
{
    public Text PanelName;
    public Image PackageIcon;
    public Text Description;

    /// <summary>
    /// Fixed slots set in the prefab. A package with more items than bars shows only as many items
    /// as there are bars.
    /// </summary>
    public GiftItemBar[] PackageItemBarList;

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

    protected void SetPackage(int giftId)
    {
        garravex.GiftPackage dbcGiftPackage = DbcManager.GetGiftPackage(giftId);

        PanelName.text = DbcManager.GetGlobalText(dbcGiftPackage.name_lang_id);

        PackageIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGiftPackage.icon);
        PackageIcon.SetNativeSize();

        Description.text = DbcManager.GetGlobalText(dbcGiftPackage.desc_lang_id);

        // Default button state. A subclass that checks buy limits has to change it after this
        // call.
        BuyBtn.gameObject.SetActive(true);
        CancelBtn.gameObject.SetActive(true);
        OkBtn.gameObject.SetActive(false);

        RefreshPackageItem(dbcGiftPackage);
    }

    void RefreshPackageItem(garravex.GiftPackage dbcGiftPackage)
    {
        List<garravex.GiftPackage.ItemInfo> itemInfoList = common.Logic.GetPackageItem(dbcGiftPackage);

        #region 解决不同礼包物品数量不同导致回调中物品显示异常的问题
        // 迭代器
        for (int i = 0, j = 0; i < PackageItemBarList.Length; i++, j++)
        {
            // i walks the bars and j walks the items. Any bar left over after the last item is
            // hidden.
            if (j < itemInfoList.Count)
            {
                PackageItemBarList[i].gameObject.SetActive(true);

                // Each gift item type maps to one setter on the bar. The count is passed for every
                // type, and the id fields are used only by their own type.
                switch (itemInfoList[j].item_type)
                {
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE:
                        {
                            PackageItemBarList[i].SetResource(itemInfoList[j].resource_type, itemInfoList[j].count);
                        }
                        break;

                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC:
                        {
                            PackageItemBarList[i].SetMiscItem(itemInfoList[j].misc_item_id, itemInfoList[j].count);
                        }
                        break;

                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL:
                        {
                            PackageItemBarList[i].SetScroll(itemInfoList[j].scroll_type, itemInfoList[j].count);
                        }
                        break;

                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2:
                        {
                            PackageItemBarList[i].SetRainbowCard(2, itemInfoList[j].count);
                        }
                        break;

                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3:
                        {
                            PackageItemBarList[i].SetRainbowCard(3, itemInfoList[j].count);
                        }
                        break;

                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4:
                        {
                            PackageItemBarList[i].SetRainbowCard(4, itemInfoList[j].count);
                        }
                        break;

                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON:
                        {
                            PackageItemBarList[i].SetDemonCard(itemInfoList[j].count);
                        }
                        break;

                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD:
                        {
                            PackageItemBarList[i].SetCard(itemInfoList[j].card_template_id, itemInfoList[j].count);
                        }
                        break;

                    // An unknown type is logged and its bar hidden. Then --i makes the next item
                    // reuse the same bar, so no gap is left. With 3 bars and items [gold, unknown,
                    // card], bar0 gets gold, bar1 is hidden and then filled with the card, and
                    // bar2 is hidden. On bar0, --i gives -1 and the loop's i++ brings it back to
                    // 0.
                    default:
                        {
                            Debugger.LogError("礼包物品类型未处理：" + itemInfoList[j].item_type);
                            PackageItemBarList[i].gameObject.SetActive(false);
                            --i;
                        }
                        break;
                }
            }
            else
            {
                PackageItemBarList[i].gameObject.SetActive(false);
            }
        }
        #endregion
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
