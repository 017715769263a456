/*
 * Shows one card's details for the card template id passed as the argument: its school background,
 * its art and the shared detail view. The OK button closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDungeonCardUsedDetail : PanelPopupLarge
{
    public Image AvatarBackground;
    public Image CardAvatar;
    public BaseCardDetail BaseCardDetail;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnPreStart()
    {
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        InvokeArgs(new Callback<int>(OnOpen));
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
    }

    private void OnOpen(int templateId)
    {
        garravex.Card dbcCard = DbcManager.GetCard(templateId);
        // The background sprite name ends in the school's numeric value. SetNativeSize sizes each
        // image to its new sprite.
        AvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)(dbcCard.school));
        AvatarBackground.SetNativeSize();
        CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", dbcCard.image);
        CardAvatar.SetNativeSize();

        BaseCardDetail.RefreshNormalCard(templateId, true, 0, false);
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
