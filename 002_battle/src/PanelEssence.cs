/*
 * Popup that lists each essence type as a scrollable row of level toggles and shows details for
 * the selected essence: name, icon and where it drops. OnStart loads the row prefab and creates a
 * ScrollOptimizer1 with six cells. Update pumps the optimizer each frame, and it calls OnBuildCell
 * and OnUpdateCell to create and fill rows. Toggle changes arrive in OnEssenceSlotChanged, which
 * stores the new type and level and redraws the detail area. The stored pair goes back to the rows
 * on each fill, so recycled rows keep the right toggle on.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelEssence : PanelPopupLarge
{
    public Text PanelName;
    public ScrollRect EssenceScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public UIToggleGroup ToggleGroup;
    public Text EssenceName;
    public Image EssenceIcon;
    public Text LootDesc;
    public Button CloseBtn;

    /// <summary>
    /// Row index i shows material value i + 1, so this count sets which materials are listed.
    /// </summary>
    private const int EssenceTypeCount = 6;

    private UnityEngine.Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;

    private commdef.AWAKEN_MATERIAL mSelectedType = commdef.AWAKEN_MATERIAL.ESSENCE_FIRE;
    private commdef.ESSENCE_LEVEL mSelectedLevel = commdef.ESSENCE_LEVEL.LOW;

    void Update()
    {
        // The optimizer is null until OnStart creates it.
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        // Hidden until the first Refresh sets its sprite and shows it.
        EssenceIcon.gameObject.SetActive(false);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);

        // Loaded before the optimizer starts, because OnBuildCell instantiates this prefab.
        mCellPrefab = ResourceManager.Load("Prefab/City/Essence", "EssenceBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(EssenceTypeCount);
        mScrollOptimizer.start = true;

        // Draws the default selection, so the detail area is filled before any toggle is touched.
        Refresh(mSelectedType, mSelectedLevel);
    }

    private GameObject OnBuildCell(int index)
    {
        return index < EssenceTypeCount ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < EssenceTypeCount)
        {
            var slot = cell as EssenceBar;
            // Index 0..5 maps to material values 1..6.
            slot.Refresh((commdef.AWAKEN_MATERIAL)(index + 1), ToggleGroup, OnEssenceSlotChanged, mSelectedType, mSelectedLevel);
        }
    }

    private void Refresh(commdef.AWAKEN_MATERIAL type, commdef.ESSENCE_LEVEL level)
    {
        var dbcEssence = DbcManager.GetEssenceDesc(type);
        // As in EssenceSlot, levels count from 1 into name_info.
        var nameInfo = dbcEssence.name_info[(int)level - 1];
        EssenceName.text = DbcManager.GetGlobalText(nameInfo.name_lang_id);

        EssenceIcon.gameObject.SetActive(true);
        EssenceIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", nameInfo.icon);
        EssenceIcon.SetNativeSize();

        LootDesc.text = DbcManager.GetUIText(garravex.UIText.text_loot_place) + DbcManager.GetGlobalText(dbcEssence.loot_direction_lang_id);
    }

    private void OnEssenceSlotChanged(bool value, object data)
    {
        // Off events are ignored; only the toggle being switched on changes the selection.
        if (value)
        {
            var essenceToggleSlot = data as EssenceToggleSlot;
            mSelectedType = essenceToggleSlot.Type;
            mSelectedLevel = essenceToggleSlot.Level;
            Refresh(mSelectedType, mSelectedLevel);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
