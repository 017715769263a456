/*
 * A panel tab that changes the prefix of the rune held in the sheet's data as a MixedRuneInfo. A
 * click checks prefix stones and gold, then starts one of three RunePrefixProcedure waiting states
 * depending on where the rune belongs. Update forwards to the current procedure, and
 * SwitchProcedure swaps procedures. Refresh redraws the slot, the name, the prefix block and the
 * attribute rows from the resolved rune. PrefixTransformEnd restores the idle buttons and clears
 * the procedure.
 */
using common;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class TableRunePrefixTransform : PanelTable
{
    public Animator PrefixTransformAnimator;

    public Text PrefixTransformSuccessText;

    [Space]
    public NormalRuneSlot NormalRuneSlot;
    
    public Animator NewAttrShowAnimator;

    public Text NewAttrText;

    [Space]
    public Text RuneName;

    public RuneAttr MainAttr;

    public RuneExtraAttr[] ExtraAttrList;

    public GameObject PrefixDescContainer;

    public Text PrefixName;

    public Text PrefixDesc;

    public Text NoPrefixText;

    [Space]
    public Text PrefixGoldCost;

    public Button PrefixTransformBtn;

    public Text PrefixTransformBtnName;

    public Text PrefixStoneCost;

    public Button PrefixTransformDisabledBtn;

    public Text PrefixTransformDisabledBtnName;

    public Text DisabledPrefixStoneCost;

    public GameObject PanelMask;
    
    /// <summary>
    /// Holds the active step of a transform, or null while idle. Change it only through
    /// SwitchProcedure, so that End and Start stay paired.
    /// </summary>
    private RunePrefixProcedure mCurrentProcedure;

    private void Update()
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Update();
        }
    }

    /// <summary>
    /// The stone cost label is fixed at 1, matching the stone check in OnPrefixTransformClick.
    /// Refresh is passed RP_NONE as the new prefix, so no new-attribute animation plays when the
    /// tab opens.
    /// </summary>
    protected override void OnStart()
    {
        PrefixTransformSuccessText.text = DbcManager.GetUIText(garravex.UIText.text_rune_prefix_transform_success);
        NoPrefixText.text = DbcManager.GetUIText(garravex.UIText.text_no_rune_prefix);
        DisabledPrefixStoneCost.text = PrefixStoneCost.text = "1";
        garravex.Config config = DbcManager.GetConfig();
        PrefixGoldCost.text = config.rune_prefix_transform_cost.ToString();
        PrefixTransformDisabledBtnName.text = PrefixTransformBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_rune_prefix_transform);
        PrefixTransformBtn.onClick.AddListener(OnPrefixTransformClick);
        Refresh(commdef.RUNE_PREFIX.RP_NONE, commdef.RUNE_PREFIX.RP_NONE);
        PrefixTransformEnd();
    }

    /// <summary>
    /// Ends any procedure still running when the panel is destroyed.
    /// </summary>
    protected override void OnDestroyed()
    {
        SwitchProcedure(null);
    }

    /// <summary>
    /// m_Sheet.data must hold a MixedRuneInfo, since the as-cast gives null otherwise.
    /// newPrefixType only drives the new-attribute banner. The prefix block and everything else
    /// come from the rune's current data.
    /// </summary>
    public void Refresh(commdef.RUNE_PREFIX oldPrefixType, commdef.RUNE_PREFIX newPrefixType)
    {
        MixedRuneInfo mixedRuneInfo = m_Sheet.data as MixedRuneInfo;
        RuneInfo runeInfo = Logic.GetRuneByRuneInfo(mixedRuneInfo);
        NormalRuneSlot.Refresh(runeInfo.Data.SlotId, runeInfo.Data.Type, runeInfo.Data.Quality, runeInfo.Data.Star, runeInfo.Data.Level);
        if (newPrefixType != commdef.RUNE_PREFIX.RP_NONE)
        {
            garravex.RunePrefix newPrefix = DbcManager.GetRunePrefix(newPrefixType);
            // The banner reads name(setText), where setText is the text_xxx_rune_set format with
            // set_count filled into {0}.
            NewAttrText.text = string.Format("{0}({1})", DbcManager.GetGlobalText(newPrefix.name_lang_id), string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_rune_set), newPrefix.set_count));
            NewAttrShowAnimator.Play("rune_new_attr_show", 0, 0);
        }

        RuneName.color = Logic.GetRuneColor(runeInfo.Data.Quality);
        RuneName.GetComponent<Outline>().effectColor = Logic.GetRuneOutline(runeInfo.Data.Quality);
        if (runeInfo.Data.PrefixType == commdef.RUNE_PREFIX.RP_NONE)
        {
            PrefixDescContainer.SetActive(false);
            NoPrefixText.gameObject.SetActive(true);
        }
        else
        {
            PrefixDescContainer.SetActive(true);
            NoPrefixText.gameObject.SetActive(false);
            garravex.Config config = DbcManager.GetConfig();
            PrefixGoldCost.text = config.rune_prefix_transform_cost.ToString();
            garravex.RunePrefix prefix = DbcManager.GetRunePrefix(runeInfo.Data.PrefixType);
            PrefixName.text = DbcManager.GetGlobalText(prefix.name_lang_id);
            PrefixDesc.text = Logic.GetRunePrefixDescWithColon(runeInfo.Data.PrefixType);
        }

        RuneName.text = Logic.GetRuneFullName(runeInfo.Data.Type, runeInfo.Data.Quality, runeInfo.Data.SlotId, runeInfo.Data.PrefixType, runeInfo.Data.Level);
        MainAttr.Refresh(runeInfo.Data.Quality, runeInfo.Data.MainAttr.Type, runeInfo.Data.MainAttr.Value);
        // A row is shown only if the rune has an entry at that index. With four rows and two extra
        // attributes, rows 0 and 1 are filled and rows 2 and 3 are hidden. A null list hides every
        // row.
        for (int i = 0; i < ExtraAttrList.Length; ++i)
        {
            if (runeInfo.Data.ExtraAttrList != null && i < runeInfo.Data.ExtraAttrList.Count)
            {
                ExtraAttrList[i].gameObject.SetActive(true);
                ExtraAttrList[i].Refresh(runeInfo.Data.ExtraAttrList[i].Type, runeInfo.Data.ExtraAttrList[i].Value);
            }
            else
            {
                ExtraAttrList[i].gameObject.SetActive(false);
            }
        }
    }

    public void PrefixTransformEnd()
    {
        PanelMask.SetActive(false);
        PrefixTransformBtn.gameObject.SetActive(true);
        PrefixTransformDisabledBtn.gameObject.SetActive(false);
        SwitchProcedure(null);
    }

    /// <summary>
    /// The old procedure ends before the new one starts, so two never run at once. Passing null
    /// just ends the current one.
    /// </summary>
    public void SwitchProcedure(RunePrefixProcedure procedure)
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.End();
        }
        mCurrentProcedure = procedure;
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Start();
        }
    }

    /// <summary>
    /// The stone check runs before the gold check. Each failure opens its own panel and returns
    /// without starting a procedure.
    /// </summary>
    private void OnPrefixTransformClick()
    {
        if (PlayerDataMgr.User.BaseAttr.RunePrefixStone < 1)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_prefix_stone_not_enough));
            return;
        }

        garravex.Config config = DbcManager.GetConfig();
        if (PlayerDataMgr.User.BaseAttr.Gold < config.rune_prefix_transform_cost)
        {
            GameUI.Open(garravex.PanelId.gold_deficiency);
            return;
        }

        SeManager.Play(PlayerDataMgr.Config.SeComSell);
        MixedRuneInfo mixedRuneInfo = m_Sheet.data as MixedRuneInfo;
        // A Belong value outside these three cases starts no procedure.
        switch (mixedRuneInfo.RuneBelong)
        {
            case MixedRuneInfo.Belong.rune:
                SwitchProcedure(new RunePrefixProcedureBagRuneWaitTransform(this, mixedRuneInfo));
                break;
            case MixedRuneInfo.Belong.bag_card:
                SwitchProcedure(new RunePrefixProcedureBagCardRuneWaitTransform(this, mixedRuneInfo));
                break;
            case MixedRuneInfo.Belong.storage_card:
                SwitchProcedure(new RunePrefixProcedureStorageCardRuneWaitTransform(this, mixedRuneInfo));
                break;
        }
    }
}
