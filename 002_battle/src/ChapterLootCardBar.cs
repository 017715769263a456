using UnityEngine;
using UnityEngine.UI;
using common;

/// <summary>
/// 副本掉落卡牌栏
/// </summary>
public class ChapterLootCardBar : ScrollCell
{
    /// <summary>
    /// 卡牌栏位
    /// </summary>
    public CardSlot CardSlot;

    /// <summary>
    /// 兵种图标
    /// </summary>
    public Image CardSchoolIcon;

    /// <summary>
    /// 卡牌名称
    /// </summary>
    public Text CardName;

    /// <summary>
    /// 星级栏
    /// </summary>
    public CardStar Star;

    /// <summary>
    /// 卡牌栏按钮
    /// </summary>
    public Button BarBtn;

    /// <summary>
    /// 卡牌模板Id
    /// </summary>
    private int mTemplateId;

    /// <summary>
    /// 启动时回调
    /// </summary>
    private void Start()
    {
        BarBtn.onClick.AddListener(OnBarClick);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="templateId">卡牌模板Id</param>
    public void Refresh(int templateId)
    {
        mTemplateId = templateId;
        var template = DbcManager.GetCard(mTemplateId);
        // The slot is shown at star 0 and level 0; the star row below shows the card's born star
        // instead.
        CardSlot.Refresh(mTemplateId, 0, false, 0, false);
        // Icon sprites are named by the school's integer value.
        CardSchoolIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)template.school);
        CardName.text = DbcManager.GetGlobalText(template.name_lang_id);
        Star.Refresh(template.born_star, false);
    }

    /// <summary>
    /// 栏位点击事件
    /// </summary>
    private void OnBarClick()
    {
        // Opens detail by template id, since the drop is a template rather than an owned card.
        GameUI.Open(garravex.PanelId.base_card_detail, mTemplateId);
    }
}
