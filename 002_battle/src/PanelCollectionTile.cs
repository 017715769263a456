/*
 * Defines the collection entry type, a sort order for entries, and the collection overview sheet.
 * CollectionCompare orders CollectionCard entries. PanelCollectionTile writes the title, the
 * collected count and the total collectible count before start, then opens the fire table on
 * begin. Both counts treat a card's normal and awakened forms as separate items.
 */
using pb;
using UnityEngine;
using garravex;
using UnityEngine.UI;
using System.Collections.Generic;
using static Data;

public class CollectionCard
{
    public int TemplateId;
    public bool Awakened;
}

public class CollectionCompare : IComparer<CollectionCard>
{
    /// <summary>
    /// Orders unawakened entries before awakened ones, then by born_star ascending, then by
    /// template id. For example, an unawakened 5-star card sorts before an awakened 3-star card,
    /// and two unawakened 3-star cards with ids 120 and 105 sort 105 first.
    /// </summary>
    public int Compare(CollectionCard a, CollectionCard b)
    {
        // 未觉醒的放前面，觉醒的放后面
        if (!a.Awakened && b.Awakened)
        {
            return -1;
        }
        else if (a.Awakened && !b.Awakened)
        {
            return 1;
        }
        Card ca = DbcManager.GetCard(a.TemplateId);
        Card cb = DbcManager.GetCard(b.TemplateId);
        if (ca.born_star < cb.born_star)
        {
            return -1;
        }
        if (ca.born_star > cb.born_star)
        {
            return 1;
        }
        if (a.TemplateId < b.TemplateId)
        {
            return -1;
        }
        if (a.TemplateId > b.TemplateId)
        {
            return 1;
        }
        return 0;
    }
}

public class PanelCollectionTile : PanelSheetPopupLarge
{
    public Text PanelName;
    public Text CollectionText;
    public Text CollectionCount;
    public Text CollectionMaxCount;
    public Button CloseBtn;

	protected override void OnPreStart()
	{
		// 设置文本
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        CollectionText.text = DbcManager.GetUIText(UIText.text_collect_card);
        int collectionCount = GetCollectionCount();
        int collectionMaxCount = GetCollectionMaxCount();
        CollectionCount.text = collectionCount.ToString();
        CollectionMaxCount.text = collectionMaxCount.ToString();
    }

    protected override void OnBegin()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
        SetTableOn(PanelTableId.collection_panel_table_fire);
    }

    /// <summary>
    /// A template in the player's collection map adds 1 for each of its Unawakened and Awakened
    /// flags, so each template contributes 0 to 2.
    /// </summary>
    int GetCollectionCount()
    {
        int count = 0;
        Dictionary<int, CollectionInfo> card2CollectionInfo = PlayerDataMgr.User.CardTemplateId2CollectionInfo;
        foreach (var kvpair in card2CollectionInfo)
        {
            if (kvpair.Value.Unawakened)
            {
                count += 1;
            }
            if (kvpair.Value.Awakened)
            {
                count += 1;
            }
        }
        return count;
    }

    /// <summary>
    /// Each card config adds 1 when normal_data exists and is collectible, and 1 more for
    /// awakened_data under the same test.
    /// </summary>
    int GetCollectionMaxCount()
    {
        int count = 0;
        Dictionary<int, Card> card = DbcManager.Card;
        foreach (var kvpair in card)
        {
            if (kvpair.Value.normal_data != null && kvpair.Value.normal_data.can_be_collected)
            {
                count += 1;
            }
            if (kvpair.Value.awakened_data != null && kvpair.Value.awakened_data.can_be_collected)
            {
                count += 1;
            }
        }
        return count;
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
