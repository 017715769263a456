/*
 * Small popup shown when storage lacks room. It shows the stored card count against capacity, plus
 * a line with the number of cards to transfer, which comes from the int opening argument. The text
 * container is then resized to fit the wider line.
 */
using UnityEngine;
using UnityEngine.UI;
using dbc = garravex;
using pb;

public class PanelStorageCapacityDeficiency : PanelPopupLittle
{
    public Text Title;
    public RectTransform ContentContainer;
    public Text Content1;
    public Text Content2;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnStart()
    {
        Title.text  = DbcManager.GetUIText(dbc.UIText.text_storage_space_not_enough);
        Content2.text = string.Format(DbcManager.GetUIText(dbc.UIText.text_storage_space), Data.PlayerDataMgr.User.CardId2StorageCardInfo.Count, Data.PlayerDataMgr.User.BaseAttr.StorageCapacity);
        OkBtnName.text  = DbcManager.GetUIText(dbc.UITextTitle.btn_ok);
        OkBtn.onClick.AddListener(OnOkClick);

        this.InvokeArgs<int>(OnOpen);
    }

    private void OnOpen(int moveCount)
    {
        Content1.text = string.Format(DbcManager.GetUIText(dbc.UIText.text_card_to_transfer), moveCount);
        Vector2 size = ContentContainer.sizeDelta;
        // The width follows the wider of the two lines plus 26. For example, widths 300 and 340
        // give 366. Content2 is filled in OnStart before this, and Content1 just above, so both
        // preferred widths reflect the final text.
        size.x = Mathf.Max(Content1.preferredWidth, Content2.preferredWidth) + 26;
        ContentContainer.sizeDelta = size;
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
