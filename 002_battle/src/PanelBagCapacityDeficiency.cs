/*
 * Shows a small popup when moving cards into the bag would go over the bag's capacity. OnStart
 * fills in the title, a line with the bag's card count over its capacity, and the OK button. It
 * then passes an int through InvokeArgs to OnOpen, which writes the moved-card line and sizes the
 * content box. Pressing OK closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 背包容量不足提示
/// </summary>
public class PanelBagCapacityDeficiency : PanelPopupLittle
{
    // 标题
    public Text Title;

    // 内容容器
    public RectTransform ContentContainer;
    public Text Content1;
    public Text Content2;

    // 确定按钮
    public Button OkBtn;
    public Text OkBtnName;

    // 面板开始时
    protected override void OnStart()
    {
        Title.text = DbcManager.GetUIText(garravex.UIText.text_carry_space_not_enough);
        Content2.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_carry_space),
            Data.PlayerDataMgr.User.CardId2BagCardInfo.Count,
            Data.PlayerDataMgr.User.BaseAttr.BagCapacity);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
        OkBtn.onClick.AddListener(OnOkClick);

        // OnOpen gets its int argument from this call. PanelStorage opens bag_capacity_deficiency
        // with the number of selected storage cards.
        this.InvokeArgs<int>(OnOpen);
    }

    // 打开时
    private void OnOpen(int moveCount)
    {
        Content1.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_card_to_transfer), moveCount);

        Vector2 sizeDelta = ContentContainer.sizeDelta;
        // The box width follows the wider text line plus 26 units of padding. Widths of 180 and
        // 220 give 246, and the height is kept.
        sizeDelta.x = Mathf.Max(Content1.preferredWidth, Content2.preferredWidth) + 26;
        ContentContainer.sizeDelta = sizeDelta;
    }

    // 点击确定按钮时
    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
