/*
 * List cell for one rune type. Refresh loads the type's icon and name, then takes the count and
 * the new mark from the player's runes grouped by type. Unlike the prefix cell, the count is just
 * the size of that type's group, with no scan over other types. A click passes the stored type to
 * an optional callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using commdef;

/// <summary>
/// 卡牌符石类型插槽
/// 2015年3月19日
/// </summary>
public class CardRuneTypeSlot : ScrollCell
{
    public Image Icon;
    public Text Name;
    public Text Count;
    public GameObject NewMark;
    public Button SlotBtn;

    private Callback<RUNE_TYPE> mClickCall;
    private RUNE_TYPE mRuneType;
    public Callback<RUNE_TYPE> ClickCall { set { mClickCall = value; } }
    public RUNE_TYPE RuneType { get { return mRuneType; } }

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="type"></param>
    public void Refresh(RUNE_TYPE type)
    {
        mRuneType = type;

        // The sprite name is built from the enum's integer value.
        Icon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)type);
        garravex.Rune dbcRune = DbcManager.GetRune(type);
        Name.text = DbcManager.GetGlobalText(dbcRune.name_lang_id);

        int count = GetCount(type);
        if (count > 0)
        {
            Count.transform.parent.gameObject.SetActive(true);
            Count.text = count.ToString();
        }
        else
            Count.transform.parent.gameObject.SetActive(false);

        NewMark.SetActive(IsNew(type));
    }

    /// <summary>
    /// 获取符石数量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int GetCount(RUNE_TYPE type)
    {
        Dictionary<int, RuneInfo> runeId2Info;
        // A type with no entry in the map counts as 0, which hides the count badge.
        if (Data.PlayerDataMgr.User.RuneType2RuneInfoList.TryGetValue(type, out runeId2Info))
            return runeId2Info.Count;
        else
            return 0;
    }

    /// <summary>
    /// 是否是新的
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private bool IsNew(RUNE_TYPE type)
    {
        Dictionary<int, RuneInfo> runeId2Info;
        // A missing group means no new mark. Otherwise, any rune id found in RuneId2New turns the
        // mark on.
        if (!Data.PlayerDataMgr.User.RuneType2RuneInfoList.TryGetValue(type, out runeId2Info))
            return false;

        foreach (var item in runeId2Info)
        {
            if (Data.PlayerDataMgr.User.RuneId2New.ContainsKey(item.Key))
                return true;
        }

        return false;
    }

    private void OnSlotClick()
    {
        if (null != mClickCall)
            mClickCall(mRuneType);
    }
}
