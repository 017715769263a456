/*
 * Lets the player move cards between the bag and the storage in a popup with two grids. For each
 * side, PanelStorage builds a sorted card list padded with nulls and gives it to a
 * ScrollOptimizer1. The optimizer creates CardStorageBagSlot or CardStorageSlot cells from prefabs
 * and refreshes them by index. Selected card ids live in the panel's own lists, so selections
 * outlast cell refreshes. The transfer buttons check capacity locally and then send the selected
 * ids to the server. On success, the reply handlers clear that side's selection and rebuild both
 * grids from the player data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

/// <summary>
/// 保管所背包格子
/// </summary>
public class CardStorageBagSlot : ScrollCell
{
    // 卡牌槽
    public CardSlot CardSlot;

    // 主卡标记
    public GameObject MainCardMark;

    // 防守卡标记
    public GameObject DefenseMark;

    // 背包卡片选中
    public UIToggle SlotToggle;

    // MonoBehaviour
    private void Start()
    {
        // A LongPressHandler goes on each of the toggle's three buttons, so a long press opens
        // card details whether the cell is unchecked, checked or locked.
        SlotToggle.checkBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        SlotToggle.uncheckBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        SlotToggle.lockedBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);

        // Fires for locked toggles. Refresh locks the toggle for the main card and for arena or
        // guild defense cards.
        SlotToggle.onLocked.AddListener(OnLocked);
    }

    /// <summary>
    /// PanelStorage calls this on every update of the cell. A null card is a padding cell, and both
    /// the card and its toggle are hidden.
    /// </summary>
    public void Refresh(CardInfo cardInfo)
    {
        // Data is set even for null, so the handlers find no card on a padding cell.
        SlotToggle.data = cardInfo;

        if (null == cardInfo)
        {
            CardSlot.gameObject.SetActive(false);
            SlotToggle.gameObject.SetActive(false);
        }
        else
        {
            CardSlot.gameObject.SetActive(true);
            SlotToggle.gameObject.SetActive(true);
            CardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, cardInfo.Awakened, cardInfo.Level, false);

            // The main card is checked first, so a main card that is also in a defense team shows
            // only the main mark.
            if (cardInfo.Id == Data.PlayerDataMgr.User.BaseAttr.MainCardId)
            {
                MainCardMark.SetActive(true);
                DefenseMark.SetActive(false);
                SlotToggle.isLocked = true;
            }
            else if (common.Logic.IsCardInArenaDefense(cardInfo.Id) || common.Logic.IsCardInGuildDefense(cardInfo.Id))
            {
                MainCardMark.SetActive(false);
                DefenseMark.SetActive(true);
                SlotToggle.isLocked = true;
            }
            else
            {
                // The marks and the lock are set back explicitly because Refresh runs again on the
                // same cell, and an earlier card may have turned them on.
                MainCardMark.SetActive(false);
                DefenseMark.SetActive(false);
                SlotToggle.isLocked = false;
            }
        }
    }

    // 长按
    private void OnLongPress()
    {
        CardInfo cardInfo = SlotToggle.data as CardInfo;
        if (null != cardInfo)
        {
            // Card details open with the current player's name and level passed alongside the
            // card.
            GameUI.Open(garravex.PanelId.card_detail, Data.PlayerDataMgr.User.Name, Data.PlayerDataMgr.User.BaseAttr.Level, cardInfo);
        }
    }

    // 放入到保管所
    private void OnLocked(object data)
    {
        // The event argument is ignored and the card is read from the toggle. An alert is shown
        // for whichever lock reason applies, main card first, and nothing else changes.
        CardInfo cardInfo = SlotToggle.data as CardInfo;
        if (null == cardInfo)
        {
            return;
        }

        // If this card belongs to main card
        if (Data.PlayerDataMgr.User.BaseAttr.MainCardId == cardInfo.Id)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_main_card_cannot_put_in_storage));
            return;
        }

        if (common.Logic.IsCardInArenaDefense(cardInfo.Id) || common.Logic.IsCardInGuildDefense(cardInfo.Id))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_defense_card_cannot_put_in_storage));
            return;
        }
    }
}

/// <summary>
/// 保管所保管格子
/// </summary>
public class CardStorageSlot : ScrollCell
{
    // 卡牌槽
    public CardSlot CardSlot;

    // 保管所卡片选中
    public UIToggle SlotToggle;

    // MonoBehaviour
    private void Start()
    {
        // Storage cells never set isLocked, so only the checked and unchecked buttons get a
        // long-press handler.
        SlotToggle.checkBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        SlotToggle.uncheckBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
    }

    /// <summary>
    /// Handles null padding the same way as the bag cell, but without marks or locking.
    /// </summary>
    public void Refresh(CardInfo cardInfo)
    {
        SlotToggle.data = cardInfo;

        if (null == cardInfo)
        {
            CardSlot.gameObject.SetActive(false);
            SlotToggle.gameObject.SetActive(false);
        }
        else
        {
            CardSlot.gameObject.SetActive(true);
            SlotToggle.gameObject.SetActive(true);
            CardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, cardInfo.Awakened, cardInfo.Level, false);
        }
    }

    // 长按
    private void OnLongPress()
    {
        CardInfo cardInfo = SlotToggle.data as CardInfo;
        if (null != cardInfo)
        {
            GameUI.Open(garravex.PanelId.card_detail, Data.PlayerDataMgr.User.Name, Data.PlayerDataMgr.User.BaseAttr.Level, cardInfo);
        }
    }
}

/// <summary>
/// 保管所面板
/// </summary>
public class PanelStorage : PanelPopupLarge
{
    // 标题
    public Text PanelName;

    // 背包文本
    public Text BagCapacityText;

    // 背包当前容量
    public Text BagCurrentCapacity;

    // 背包最大容量
    public Text BagMaxCapacity;

    // 保管所文本
    public Text StorageCapacityText;

    // 保管所当前容量
    public Text StorageCurrentCapacity;

    // 保管所最大容量
    public Text StorageMaxCapacity;

    // 背包滚动条
    public ScrollRect BagScroll;

    // 网格布局
    public UIGridLayoutGroup BagGridLayout;

    // 保管所滚动条
    public ScrollRect StorageScroll;

    // 网格布局
    public UIGridLayoutGroup StorageGridLayout;

    // 扩展保管所按钮
    public Button StorageExpandBtn;

    // 从背包转移到保管所
    public Button Bag2StorageBtn;
    public Button Bag2StorageDisabledBtn;

    // 从保管所转移到背包
    public Button Storage2BagBtn;
    public Button Storage2BagDisabledBtn;

    // 关闭按钮
    public Button CloseBtn;

    // 引用
    private List<int> mBagSelectedCardIdList = new List<int>();
    /// <summary>
    /// These two lists hold the selected card ids per side. Grid toggles are restored from them on
    /// every cell update, and the transfer requests send them.
    /// </summary>
    private List<int> mStorageSelectedCardIdList = new List<int>();

    // 单元
    private UnityEngine.Object mBagCellPrefab;
    /// <summary>
    /// Loaded in OnStart. The build callbacks instantiate these for each new grid cell.
    /// </summary>
    private UnityEngine.Object mStorageCellPrefab;

    // 卡牌信息列表
    private List<CardInfo> mBagCardInfoList;
    /// <summary>
    /// Sorted card lists padded with null entries to fill out grid rows. List index i is grid cell
    /// i.
    /// </summary>
    private List<CardInfo> mStorageCardInfoList;

    // 滚动优化器
    private ScrollOptimizer1 mBagScrollOptimizer;
    /// <summary>
    /// These stay null until OnStart creates them, and Update drives both each frame.
    /// </summary>
    private ScrollOptimizer1 mStorageScrollOptimizer;

    // MonoBehaviour
    private void Update()
    {
        // The null checks cover frames where the optimizers are not yet assigned.
        if (null != mBagScrollOptimizer)
        {
            mBagScrollOptimizer.Update();
        }

        if (null != mStorageScrollOptimizer)
        {
            mStorageScrollOptimizer.Update();
        }
    }

    // 面板预加载
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        BagCapacityText.text = DbcManager.GetUIText(garravex.UIText.text_carry_card);
        StorageCapacityText.text = DbcManager.GetUIText(garravex.UIText.text_storage_card);

        // Counts come from the player's card dictionaries and capacities from the base attributes.
        // BagSlotUpdate and StorageSlotUpdate repeat this after each change.
        BagCurrentCapacity.text = Data.PlayerDataMgr.User.CardId2BagCardInfo.Count.ToString();
        BagMaxCapacity.text = "/" + Data.PlayerDataMgr.User.BaseAttr.BagCapacity; // 卡组栏位数量
        StorageCurrentCapacity.text = Data.PlayerDataMgr.User.CardId2StorageCardInfo.Count.ToString();
        StorageMaxCapacity.text = "/" + Data.PlayerDataMgr.User.BaseAttr.StorageCapacity; // 保管栏位数量

        // Nothing is selected when the panel opens, so both transfer buttons start in their
        // disabled form. The selection handlers swap them later.
        Bag2StorageBtn.gameObject.SetActive(false);
        Bag2StorageDisabledBtn.gameObject.SetActive(true);
        Storage2BagBtn.gameObject.SetActive(false);
        Storage2BagDisabledBtn.gameObject.SetActive(true);
    }

    // 面板开始时
    protected override void OnStart()
    {
        // Server replies arrive through these registrations. The click handlers only send requests
        // and never change the grids themselves.
        RegisterProtocolEvent<pb.user.S_EXPAND_STORAGE_CAPACITY>(pb.OPCODE.USER_S_EXPAND_STORAGE_CAPACITY, OnExpandStorage);
        RegisterProtocolEvent<pb.card.S_BAG_TO_STORAGE>(pb.OPCODE.CARD_S_BAG_TO_STORAGE, OnBag2Storage);
        RegisterProtocolEvent<pb.card.S_STORAGE_TO_BAG>(pb.OPCODE.CARD_S_STORAGE_TO_BAG, OnStorage2Bag);

        StorageExpandBtn.onClick.AddListener(OnStorageExpandClick);
        Bag2StorageBtn.onClick.AddListener(OnBagToStorageClick);
        Storage2BagBtn.onClick.AddListener(OnStorageToBagClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The lists are built before the optimizers because SetMaxCell takes their padded counts.
        BuildBagCardIdList();
        BuildStorageCardIdList();

        // Each prefab is loaded before its optimizer starts, since OnBuildBagCell and
        // OnBuildStorageCell instantiate it.
        mBagCellPrefab = ResourceManager.Load("Prefab/City/Storage", "CardStorageBagSlot");
        mBagScrollOptimizer = new ScrollOptimizer1(BagGridLayout, OnBuildBagCell, OnUpdateBagCell);
        mBagScrollOptimizer.SetMaxCell(mBagCardInfoList.Count);
        mBagScrollOptimizer.start = true;

        mStorageCellPrefab = ResourceManager.Load("Prefab/City/Storage", "CardStorageSlot");
        mStorageScrollOptimizer = new ScrollOptimizer1(StorageGridLayout, OnBuildStorageCell, OnUpdateStorageCell);
        mStorageScrollOptimizer.SetMaxCell(mStorageCardInfoList.Count);
        mStorageScrollOptimizer.start = true;
    }

    // 扩展保管所协议返回
    private void OnExpandStorage(pb.user.S_EXPAND_STORAGE_CAPACITY msg)
    {
        switch (msg.error_code)
        {
            case pb.user.S_EXPAND_STORAGE_CAPACITY.ERROR_CODE.OK:
                {
                    // StorageSlotUpdate reads StorageCapacity again, and so does the alert, so
                    // both show the new capacity.
                    StorageSlotUpdate();
                    GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_card_storage_expand_result), Data.PlayerDataMgr.User.BaseAttr.StorageCapacity));
                }
                break;
            case pb.user.S_EXPAND_STORAGE_CAPACITY.ERROR_CODE.REACH_CAPACITY_LIMIT:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_storage_reach_limit));

                }
                break;
            case pb.user.S_EXPAND_STORAGE_CAPACITY.ERROR_CODE.NOT_ENOUGH_GOLD:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                }
                break;
            case pb.user.S_EXPAND_STORAGE_CAPACITY.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_diamond_not_enough));
                }
                break;
            // Any other code shows a generic alert and logs the code.
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("扩展保管所失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    // 从背包转移到保管所协议返回
    private void OnBag2Storage(pb.card.S_BAG_TO_STORAGE msg)
    {
        switch (msg.error_code)
        {
            case pb.card.S_BAG_TO_STORAGE.ERROR_CODE.OK:
                {
                    // The selection is cleared before the rebuild, so no bag toggle comes back
                    // checked. The storage selection is left as it is.
                    mBagSelectedCardIdList.Clear();
                    Bag2StorageBtn.gameObject.SetActive(false);
                    Bag2StorageDisabledBtn.gameObject.SetActive(true);
                    BagSlotUpdate();
                    StorageSlotUpdate();
                }
                break;
            // Server refusals show an alert and leave the selection and the grids unchanged.
            case pb.card.S_BAG_TO_STORAGE.ERROR_CODE.NOT_ENOUGH_SPACE:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_storage_full));
                }
                break;
            case pb.card.S_BAG_TO_STORAGE.ERROR_CODE.CARD_IN_ARENA_DEFENSE:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_defense_card_cannot_put_in_storage));
                }
                break;
            case pb.card.S_BAG_TO_STORAGE.ERROR_CODE.IS_MAIN_CARD:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_main_card_cannot_put_in_storage));
                }
                break;
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("保管所放入失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    // 从保管所转移到背包协议返回
    private void OnStorage2Bag(pb.card.S_STORAGE_TO_BAG msg)
    {
        switch (msg.error_code)
        {
            case pb.card.S_STORAGE_TO_BAG.ERROR_CODE.OK:
                {
                    // Follows the bag-to-storage success path, applied to the storage side.
                    mStorageSelectedCardIdList.Clear();
                    Storage2BagBtn.gameObject.SetActive(false);
                    Storage2BagDisabledBtn.gameObject.SetActive(true);
                    BagSlotUpdate();
                    StorageSlotUpdate();
                }
                break;
            case pb.card.S_STORAGE_TO_BAG.ERROR_CODE.NOT_ENOUGH_SPACE:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_full));
                }
                break;
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("保管所取出失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    // 构建背包单元
    private GameObject OnBuildBagCell(int index)
    {
        // The index is unused: every bag cell comes from the same prefab and gets its card later
        // in OnUpdateBagCell.
        return UnityEngine.Object.Instantiate(mBagCellPrefab) as GameObject;
    }

    // 更新背包单元
    private void OnUpdateBagCell(int index, ScrollCell cell)
    {
        // Indexes past the padded list are skipped, and the cell is left as it was.
        if (index < mBagCardInfoList.Count)
        {
            CardStorageBagSlot slot = cell as CardStorageBagSlot;
            slot.Refresh(mBagCardInfoList[index]);

            // Listeners are cleared before isOn is set, so restoring the selection cannot reach
            // OnBagSlotChanged. Adding the listener back afterwards keeps one listener per toggle
            // across repeated updates.
            slot.SlotToggle.onValueChanged.RemoveAllListeners();
            // Padding cells are never on. A real card is on only if its id is in the bag
            // selection.
            slot.SlotToggle.isOn = (null != mBagCardInfoList[index]) && mBagSelectedCardIdList.Contains(mBagCardInfoList[index].Id);
            slot.SlotToggle.onValueChanged.AddListener(OnBagSlotChanged);
        }
    }

    // 构建保管所单元
    private GameObject OnBuildStorageCell(int index)
    {
        return UnityEngine.Object.Instantiate(mStorageCellPrefab) as GameObject;
    }

    // 更新保管所单元
    private void OnUpdateStorageCell(int index, ScrollCell cell)
    {
        if (index < mStorageCardInfoList.Count)
        {
            CardStorageSlot slot = cell as CardStorageSlot;
            slot.Refresh(mStorageCardInfoList[index]);

            slot.SlotToggle.onValueChanged.RemoveAllListeners();
            slot.SlotToggle.isOn = (null != mStorageCardInfoList[index]) && mStorageSelectedCardIdList.Contains(mStorageCardInfoList[index].Id);
            slot.SlotToggle.onValueChanged.AddListener(OnStorageSlotChanged);
        }
    }

    // 构建背包组号列表
    private void BuildBagCardIdList()
    {
        mBagCardInfoList = common.Logic.SortBagCard();

        // Pads with nulls up to the next multiple of the column count, always adding at least one.
        // With 5 columns, 12 cards get 3 nulls (15 entries), 10 cards get 5 (15 entries), and an
        // empty bag gets 5.
        int needCell = BagGridLayout.constraintCount - (mBagCardInfoList.Count % BagGridLayout.constraintCount);
        for (int i = 0; i < needCell; ++i)
        {
            mBagCardInfoList.Add(null);
        }
    }

    // 构建保管所组号列表
    private void BuildStorageCardIdList()
    {
        mStorageCardInfoList = common.Logic.SortStorageCard();

        // One extra cell is counted before padding. With 5 columns, 12 cards give 13 % 5 = 3, so 2
        // nulls are added (14 entries). 4 cards give 5 % 5 = 0, so 5 nulls are added (9 entries).
        int needCell = StorageGridLayout.constraintCount - ((mStorageCardInfoList.Count + 1) % StorageGridLayout.constraintCount);
        for (int i = 0; i < needCell; ++i)
        {
            mStorageCardInfoList.Add(null);
        }
    }

    // 背包槽更新
    private void BagSlotUpdate()
    {
        // Runs after each successful transfer. It refreshes the labels, rebuilds the padded list,
        // resizes the optimizer and redraws its cells.
        BagCurrentCapacity.text = Data.PlayerDataMgr.User.CardId2BagCardInfo.Count.ToString();
        BagMaxCapacity.text = "/" + Data.PlayerDataMgr.User.BaseAttr.BagCapacity; // 卡组栏位数量

        BuildBagCardIdList();
        // SetMaxCell must come after the rebuild because the padded count can change with every
        // transfer.
        mBagScrollOptimizer.SetMaxCell(mBagCardInfoList.Count);
        mBagScrollOptimizer.UpdateCell();
    }

    // 保管所槽更新
    private void StorageSlotUpdate()
    {
        StorageCurrentCapacity.text = Data.PlayerDataMgr.User.CardId2StorageCardInfo.Count.ToString();
        StorageMaxCapacity.text = "/" + Data.PlayerDataMgr.User.BaseAttr.StorageCapacity; // 保管栏位数量

        BuildStorageCardIdList();
        mStorageScrollOptimizer.SetMaxCell(mStorageCardInfoList.Count);
        mStorageScrollOptimizer.UpdateCell();
    }

    // 背包的卡片选中改变时
    private void OnBagSlotChanged(bool value, object data)
    {
        // Data is the toggle's CardInfo, set by the slot's Refresh.
        CardInfo cardInfo = data as CardInfo;
        if (value)
        {
            // Checking an id that is already selected is logged, and the list and buttons stay
            // unchanged.
            if (mBagSelectedCardIdList.Contains(cardInfo.Id))
            {
                Debugger.LogError("已存在...");
            }
            else
            {
                mBagSelectedCardIdList.Add(cardInfo.Id);
                Bag2StorageBtn.gameObject.SetActive(true);
                Bag2StorageDisabledBtn.gameObject.SetActive(false);
            }
        }
        else if ((null != cardInfo) && mBagSelectedCardIdList.Contains(cardInfo.Id))
        {
            // The enabled transfer button stays shown only while at least one bag card is still
            // selected.
            mBagSelectedCardIdList.Remove(cardInfo.Id);
            if (mBagSelectedCardIdList.Count > 0)
            {
                Bag2StorageBtn.gameObject.SetActive(true);
                Bag2StorageDisabledBtn.gameObject.SetActive(false);
            }
            else
            {
                Bag2StorageBtn.gameObject.SetActive(false);
                Bag2StorageDisabledBtn.gameObject.SetActive(true);
            }
        }
    }

    // 保管所的卡片选中改变时
    private void OnStorageSlotChanged(bool value, object data)
    {
        // Uses the same selection rules as OnBagSlotChanged, applied to the storage selection and
        // the storage-to-bag buttons.
        CardInfo cardInfo = data as CardInfo;
        if (value)
        {
            if (mStorageSelectedCardIdList.Contains(cardInfo.Id))
            {
                Debugger.LogError("已存在...");
            }
            else
            {
                mStorageSelectedCardIdList.Add(cardInfo.Id);
                Storage2BagBtn.gameObject.SetActive(true);
                Storage2BagDisabledBtn.gameObject.SetActive(false);
            }
        }
        else if ((null != cardInfo) && mStorageSelectedCardIdList.Contains(cardInfo.Id))
        {
            mStorageSelectedCardIdList.Remove(cardInfo.Id);
            if (mStorageSelectedCardIdList.Count > 0)
            {
                Storage2BagBtn.gameObject.SetActive(true);
                Storage2BagDisabledBtn.gameObject.SetActive(false);
            }
            else
            {
                Storage2BagBtn.gameObject.SetActive(false);
                Storage2BagDisabledBtn.gameObject.SetActive(true);
            }
        }
    }

    // 扩展保管所按钮被点击
    private void OnStorageExpandClick()
    {
        // Expansion stops at the configured storage_capacity_limit. Below it, the storage_expand
        // panel opens, and the server's reply reaches OnExpandStorage.
        garravex.Config global = DbcManager.GetConfig();
        if (Data.PlayerDataMgr.User.BaseAttr.StorageCapacity >= global.storage_capacity_limit)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_storage_reach_limit));
            return;
        }

        GameUI.Open(garravex.PanelId.storage_expand);
    }

    // 将背包卡转移到保管所按钮被点击
    private void OnBagToStorageClick()
    {
        // Returns on an empty selection, so no empty request is sent.
        if (mBagSelectedCardIdList.Count == 0)
        {
            return;
        }

        // 如果保管所的卡片 + 要放进来的卡片 > 容量限制
        if (Data.PlayerDataMgr.User.CardId2StorageCardInfo.Count + mBagSelectedCardIdList.Count > Data.PlayerDataMgr.User.BaseAttr.StorageCapacity)
        {
            // This check runs locally before any request. With 48 stored cards, a capacity of 50
            // and 3 selected, 51 > 50, so the storage shortfall popup opens with the count 3 and
            // nothing is sent.
            GameUI.Open(garravex.PanelId.storage_capacity_deficiency, mBagSelectedCardIdList.Count);
            return;
        }

        // The request lists the selected ids in selection order, and the reply goes to
        // OnBag2Storage.
        pb.card.C_BAG_TO_STORAGE msg = new pb.card.C_BAG_TO_STORAGE();
        for (int i = 0; i < mBagSelectedCardIdList.Count; ++i)
        {
            msg.card.Add(mBagSelectedCardIdList[i]);
        }
        Session.SendMessage(pb.OPCODE.CARD_C_BAG_TO_STORAGE, msg);
    }

    // 将保管所卡转移到背包按钮被点击
    private void OnStorageToBagClick()
    {
        if (mStorageSelectedCardIdList.Count == 0)
        {
            return;
        }

        // 如果背包的卡片 + 要放进来的卡片 > 容量限制
        if (Data.PlayerDataMgr.User.CardId2BagCardInfo.Count + mStorageSelectedCardIdList.Count > Data.PlayerDataMgr.User.BaseAttr.BagCapacity)
        {
            // Opens the bag shortfall popup with the selected count as its argument and sends
            // nothing.
            GameUI.Open(garravex.PanelId.bag_capacity_deficiency, mStorageSelectedCardIdList.Count);
            return;
        }

        // The reply arrives in OnStorage2Bag, which clears the storage selection on success.
        pb.card.C_STORAGE_TO_BAG msg = new pb.card.C_STORAGE_TO_BAG();
        for (int i = 0; i < mStorageSelectedCardIdList.Count; ++i)
        {
            msg.card.Add(mStorageSelectedCardIdList[i]);
        }
        Session.SendMessage(pb.OPCODE.CARD_C_STORAGE_TO_BAG, msg);
    }

    // 取消按钮被点击
    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
