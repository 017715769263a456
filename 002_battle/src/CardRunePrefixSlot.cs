/*
 * List cell for one rune prefix. Refresh shows the prefix name, how many of the player's runes
 * carry that prefix, and whether any of them is new. Both the count and the new check scan every
 * rune in every type group, so their cost grows with the whole rune inventory. A click passes the
 * stored prefix to an optional callback.
 */
using UnityEngine;
using UnityEngine.UI;
using commdef;

/// <summary>
/// 卡牌符石前缀插槽
/// 2015年3月19日
/// </summary>
public class CardRunePrefixSlot : ScrollCell
{
    public Text Name;
    public Text Count;
    public GameObject NewMark;
    public Button SlotBtn;

    private Callback<RUNE_PREFIX> mClickCall;
    private RUNE_PREFIX mRunePrefix;
    public Callback<RUNE_PREFIX> ClickCall { set { mClickCall = value; } }
    public RUNE_PREFIX RunePrefix { get { return mRunePrefix; } }

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="prefix"></param>
    public void Refresh(RUNE_PREFIX prefix)
    {
        mRunePrefix = prefix;
        garravex.RunePrefix dbcPrefix = DbcManager.GetRunePrefix(prefix);
        Name.text = DbcManager.GetGlobalText(dbcPrefix.name_lang_id);

        int count = GetCount(prefix);
        if (count > 0)
        {
            // The count's parent object is hidden when no rune has this prefix, so a zero count is
            // never shown.
            Count.transform.parent.gameObject.SetActive(true);
            Count.text = count.ToString();
        }
        else
            Count.transform.parent.gameObject.SetActive(false);

        NewMark.SetActive(IsNew(prefix));
    }

    /// <summary>
    /// 获取符石数量
    /// </summary>
    /// <param name="prefix"></param>
    /// <returns></returns>
    private int GetCount(RUNE_PREFIX prefix)
    {
        int count = 0;

        foreach (var item in Data.PlayerDataMgr.User.RuneType2RuneInfoList)
        {
            foreach (var subItem in item.Value)
            {
                if (prefix == subItem.Value.Data.PrefixType)
                    ++count;
            }
        }

        return count;
    }

    /// <summary>
    /// 是否是新的
    /// </summary>
    /// <param name="prefix"></param>
    /// <returns></returns>
    private bool IsNew(RUNE_PREFIX prefix)
    {
        // Returns true at the first rune with this prefix whose id is in RuneId2New. It returns
        // false if none match or the inventory is empty.
        foreach (var item in Data.PlayerDataMgr.User.RuneType2RuneInfoList)
        {
            foreach (var subItem in item.Value)
            {
                if (prefix == subItem.Value.Data.PrefixType
                    && Data.PlayerDataMgr.User.RuneId2New.ContainsKey(subItem.Key))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void OnSlotClick()
    {
        // If no callback is set, the click is ignored.
        if (null != mClickCall)
            mClickCall(mRunePrefix);
    }
}
