/*
 * Describes what a dungeon or a secret can drop, as one row of a scrolling list. Both Refresh
 * overloads first reset the shared widgets. They then show either rune sets and loot-rate tips in
 * a tall layout, or a single loot icon and description in a short one. SetBarHeight keeps the
 * background and the layout element at the same height, so the list spaces rows correctly.
 */
using garravex;
using pb;
using UnityEngine;
using UnityEngine.UI;

public class DungeonLootInfoBar : ScrollCell
{
    public RectTransform BackgroundRect;

    public LayoutElement LayoutElement;

    [Space]
    public Image Avatar;

    public Text DungeonName;

    public Text NextOpenTime;

    public Image LootIcon;

    public Text LootDesc;

    [Space]
    public GameObject RuneSetContainer;

    public DungeonLootRuneSetSlot[] LootRuneSetList;

    [Space]
    public GameObject InstructionContainer;

    public Text LootImproveText;

    public Text[] LootImproveBasement;

    public Image[] LootImproveRune;

    private void Start()
    {
        LootImproveText.text = DbcManager.GetUIText(garravex.UIText.text_loot_rate_improve);
    }

    /// <summary>
    /// Dungeon variant: the name and avatar come from the dungeon type, and opening days appear
    /// only when the dungeon is not always open.
    /// </summary>
    public void Refresh(commdef.DUNGEON_TYPE type)
    {
        // Everything optional starts hidden, so a recycled cell never keeps widgets from its
        // previous type.
        RuneSetContainer.SetActive(false);
        InstructionContainer.SetActive(false);

        LootIcon.gameObject.SetActive(false);
        LootDesc.gameObject.SetActive(false);
        NextOpenTime.gameObject.SetActive(false);

        Avatar.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "dungeon_table_button_image_" + (int)type);

        garravex.Dungeon dbcDungeon = DbcManager.GetDungeon(type);

        DungeonName.text = DbcManager.GetGlobalText(dbcDungeon.name_lang_id);

        if (!dbcDungeon.always_open)
        {
            NextOpenTime.gameObject.SetActive(true);
            NextOpenTime.text = DbcManager.GetDungeonOpenDesc(dbcDungeon.open_weekday);
        }

        if (dbcDungeon.is_loot_rune)
        {
            RuneSetContainer.SetActive(true);
            InstructionContainer.SetActive(true);

            // The tall height of 260 fits the rune slots plus the improvement tips; the
            // single-loot layout uses 120.
            SetBarHeight(260);

            // Slots beyond the table's rune list, or slots whose entry is RUNE_NONE, are hidden.
            // For example, three slots with table entries [A, NONE] show only slot 0.
            for (int i = 0; i < LootRuneSetList.Length; ++i)
            {
                if (i < dbcDungeon.loot_rune_type.Length && dbcDungeon.loot_rune_type[i] != commdef.RUNE_TYPE.RUNE_NONE)
                {
                    LootRuneSetList[i].gameObject.SetActive(true);
                    LootRuneSetList[i].Set(dbcDungeon.loot_rune_type[i]);
                }
                else
                {
                    LootRuneSetList[i].gameObject.SetActive(false);
                }
            }

            // LootImproveRune is indexed in step with LootImproveBasement, so it needs at least as
            // many entries; only the basement text object is hidden here.
            for (int i = 0; i < LootImproveBasement.Length; ++i)
            {
                if (i < dbcDungeon.improve_loot_rate_info.Length && dbcDungeon.improve_loot_rate_info[i].rune_type != commdef.RUNE_TYPE.RUNE_NONE)
                {
                    LootImproveBasement[i].gameObject.SetActive(true);
                    LootImproveBasement[i].text = string.Format(DbcManager.GetUIText(UIText.text_dungeon_xxx_basement), dbcDungeon.improve_loot_rate_info[i].basement);
                    LootImproveRune[i].sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)dbcDungeon.improve_loot_rate_info[i].rune_type);
                }
                else
                {
                    LootImproveBasement[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            LootIcon.gameObject.SetActive(true);
            LootDesc.gameObject.SetActive(true);

            SetBarHeight(120);

            LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcDungeon.loot_icon);
            LootDesc.text = DbcManager.GetGlobalText(dbcDungeon.loot_desc_lang_id);
        }
    }

    /// <summary>
    /// Secret variant: it always uses the short single-loot layout and never shows opening days.
    /// </summary>
    public void Refresh(commdef.SECRET_TYPE type)
    {
        RuneSetContainer.SetActive(false);
        InstructionContainer.SetActive(false);

        LootIcon.gameObject.SetActive(true);
        LootDesc.gameObject.SetActive(true);
        NextOpenTime.gameObject.SetActive(false);

        SetBarHeight(120);

        Avatar.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "secret_table_button_image_" + (int)type);

        garravex.Secret dbcSecret = DbcManager.GetSecret(type);

        DungeonName.text = DbcManager.GetGlobalText(dbcSecret.name_lang_id);

        LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSecret.loot_icon);
        LootDesc.text = DbcManager.GetGlobalText(dbcSecret.loot_desc_lang_id);
    }

    private void SetBarHeight(float height)
    {
        Vector2 size = BackgroundRect.sizeDelta;
        // Writes happen only when the height actually changes, so an unchanged row leaves both the
        // rect and the layout element untouched.
        if (!size.y.Equals(height))
        {
            Vector2 delta = BackgroundRect.sizeDelta;
            delta.y = height;
            BackgroundRect.sizeDelta = delta;

            LayoutElement.preferredHeight = height;
        }
    }
}
