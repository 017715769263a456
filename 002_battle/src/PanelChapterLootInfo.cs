using UnityEngine;
using UnityEngine.UI;
using common;
using System.Collections.Generic;

/// <summary>
/// 副本掉落信息面板
/// </summary>
public class PanelChapterLootInfo : PanelPopupLarge
{
    // 符文文字
    public Text RuneText;

    /// <summary>
    /// 符文图标
    /// </summary>
    public Image RuneSetIcon;

    /// <summary>
    /// 符文集合名称
    /// </summary>
    public Text RuneSetName;

    /// <summary>
    /// 符文集合效果描述
    /// </summary>
    public Text RuneSetEffectDesc;

    /// <summary>
    /// 卡牌文字
    /// </summary>
    public Text CardText;

    /// <summary>
    /// 掉落滚动栏
    /// </summary>
    public ScrollRect LootScroll;

    /// <summary>
    /// 网格布局
    /// </summary>
    public UIGridLayoutGroup GridLayoutGroup;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button CloseBtn;

    /// <summary>
    /// 副本掉落卡牌栏 预设
    /// </summary>
    private Object mCellPrefab;

    /// <summary>
    /// 卡牌Id列表
    /// </summary>
    private List<int> mCardTemplateIdList;

    /// <summary>
    /// 优化器
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer;

    /// <summary>
    /// 帧刷新
    /// </summary>
    private void Update()
    {
        if (mScrollOptimizer != null)
            mScrollOptimizer.Update();
    }

    /// <summary>
    /// 开始前回调
    /// </summary>
    protected override void OnPreStart()
    {
        // 初始化多语言文本
        RuneText.text = DbcManager.GetUIText(garravex.UIText.text_rune);
        CardText.text = DbcManager.GetUIText(garravex.UIText.text_card);
        // 符文类型
        InvokeArgs<commdef.RUNE_TYPE, List<int>>(OnOpen);
    }

    /// <summary>
    /// 开始回调
    /// </summary>
    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="type">符文类型</param>
    /// <param name="list">卡牌Id列表</param>
    private void OnOpen(commdef.RUNE_TYPE type, List<int> list)
    {
        // 设置卡牌Id列表
        mCardTemplateIdList = list;
        var rune_t = DbcManager.GetRune(type);
        // The rune icon name uses the rune type's integer value.
        RuneSetIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)type);
        RuneSetName.text = DbcManager.GetGlobalText(rune_t.name_lang_id);
        RuneSetEffectDesc.text = Logic.GetRuneDescWithColon(type);
        // 设置副本掉落卡牌栏
        mCellPrefab = ResourceManager.Load("Prefab/City/Chapter", "ChapterLootCardBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count comes from the list as given; zero template ids were already removed by
        // the caller.
        mScrollOptimizer.SetMaxCell(mCardTemplateIdList.Count);
        mScrollOptimizer.start = true;
    }

    /// <summary>
    /// 建立掉落卡牌栏回调
    /// </summary>
    /// <param name="index">卡牌栏索引</param>
    private GameObject OnBuildCell(int index)
    {
        // Indices at or beyond the list count get no cell, matching the max set in OnOpen.
        return (index < mCardTemplateIdList.Count) ? GameObject.Instantiate(mCellPrefab) as GameObject : null;
    }

    /// <summary>
    /// 更新掉落卡牌栏回调
    /// </summary>
    /// <param name="index">卡牌栏索引</param>
    /// <param name="cell">卡牌栏</param>
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mCardTemplateIdList.Count)
        {
            var bar = cell as ChapterLootCardBar;
            bar.Refresh(mCardTemplateIdList[index]);
        }
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnCloseClick()
    {
        // Closes this panel by its own id only.
        GameUI.Close(DbcPanel.id);
    }
}
