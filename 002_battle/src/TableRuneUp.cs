/*
 * Runs a rune's upgrade tab. Refresh draws the rune held by the sheet: slot, name, prefix, cost,
 * main and extra attributes and a hint for the next level, and it can highlight an attribute named
 * in a server reply. StartRuneUp checks max level and gold, then starts a wait procedure chosen by
 * where the rune is held. A ten-times run goes through ContinueRuneUp, which starts another
 * attempt until RuneUpLeftTimesUpdate has counted ten or the stop button has set mIsRuneUp10Stop.
 * RuneUpEnd restores the idle buttons and drops the procedure.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableRuneUp : PanelTable
{
    #region Rune Up Success and Failure!

    public Animator RuneUpAnimator;
    public Text RuneUpSuccessText;
    public Text RuneUpFailureText;

    #endregion

    [Space]
    public NormalRuneSlot NormalRuneSlot;
    public Animator NewAttrShowAnimator;
    public Text NewAttrText;

    #region rune prefix

    [Space]
    public Text RuneName;
    public Text AfterRuneUpText;

    #endregion

    #region attribute

    public RuneAttrUp MainAttrUp;
    public GameObject PrefixContainer;
    public Text PrefixName;
    public Text PrefixValue;
    public TooltipRunePrefixSlot TooltipRunePrefixSlot;
    public RuneExtraAttrWithAnim[] ExtraAttrList;
    public Text AttrUpInstruction;
    public Outline AttrUpInstructionOutline;

    #endregion

    [Space]
    public Text RuneUpRemainTimes;

    #region rune up

    public Text RuneUpCost;
    public Button RuneUpBtn;
    public Text RuneUpBtnName;
    public Button RuneUpDisabledBtn;
    public Text RuneUpDisabledBtnName;
    public Button RuneUp10Btn;
    public Text RuneUp10BtnName;
    public Button RuneUp10DisabledBtn;
    public Text RuneUp10DisabledBtnName;
    public Button RuneUp10StopBtn;
    public Text RuneUp10StopBtnName;

    #endregion

    #region tooltip

    public Tooltip RunePrefixTooltip;

    #endregion

    public GameObject PanelMask;

    /// <summary>
    /// The running upgrade step; Update ticks it and only SwitchProcedure replaces it.
    /// </summary>
    private RuneUpProcedure mCurrentProcedure;

    /// <summary>
    /// Set by the stop button, cleared when a ten-times run starts, read by ContinueRuneUp.
    /// </summary>
    private bool mIsRuneUp10Stop = false;
    /// <summary>
    /// Attempts counted in the current ten-times run: reset to 0 by the ten-times button and raised
    /// by RuneUpLeftTimesUpdate.
    /// </summary>
    private int mRuneUpTimes = 0;
    
    private void Update()
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Update();
        }
    }

    private void Awake()
    {
        // Wired in Awake, before any Refresh sets the slot's prefix type.
        TooltipRunePrefixSlot.PrefixTooltip = RunePrefixTooltip;
    }

    protected override void OnStart()
    {
        RuneUpSuccessText.text = DbcManager.GetUIText(garravex.UIText.text_up_success);
        RuneUpFailureText.text = DbcManager.GetUIText(garravex.UIText.text_up_failure);

        AfterRuneUpText.text = DbcManager.GetUIText(garravex.UIText.text_after_up_success);

        RuneUpBtnName.text = RuneUpDisabledBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_up);
        RuneUp10BtnName.text = RuneUp10DisabledBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_rune_up_10);
        RuneUp10StopBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_stop);

        RuneUpBtn.onClick.AddListener(OnRuneUpClick);
        RuneUp10Btn.onClick.AddListener(OnRuneUp10Click);
        RuneUp10StopBtn.onClick.AddListener(OnRuneUp10StopClick);

        // Draws the rune with no highlight, then puts the buttons in their idle state.
        Refresh(null);
        RuneUpEnd();
    }

    protected override void OnDestroyed()
    {
        SwitchProcedure(null);
    }

    /// <summary>
    /// pbAttrUp may be null; when given, its attr_index picks the extra attribute row to highlight.
    /// </summary>
    public void Refresh(pb.rune.AttrPowerup pbAttrUp)
    {
        MixedRuneInfo sheetData = m_Sheet.data as MixedRuneInfo;
        RuneInfo runeInfo = common.Logic.GetRuneByRuneInfo(sheetData);

        NormalRuneSlot.Refresh(runeInfo.Data.SlotId, runeInfo.Data.Type, runeInfo.Data.Quality, runeInfo.Data.Star, runeInfo.Data.Level);

        // The new-attribute text and animation run only when the reply flags a new attribute and
        // attr_index falls inside the rune's extra list, so the lookup below stays within the
        // list.
        if (pbAttrUp != null && pbAttrUp.is_new_attrSpecified && pbAttrUp.is_new_attr && pbAttrUp.attr_index >= 0 && runeInfo.Data.ExtraAttrList != null && pbAttrUp.attr_index < runeInfo.Data.ExtraAttrList.Count)
        {
            RuneData.Attr attr = runeInfo.Data.ExtraAttrList[pbAttrUp.attr_index];

            // Fixed kinds and IMMUNE_TURN show the raw value; every other kind goes through
            // Percent with at most one decimal.
            switch (attr.Type)
            {
                case commdef.ATTR_TYPE.ATTACK_FIXED:
                case commdef.ATTR_TYPE.DEFENSE_FIXED:
                case commdef.ATTR_TYPE.HP_FIXED:
                case commdef.ATTR_TYPE.SPEED_FIXED:
                case commdef.ATTR_TYPE.IMMUNE_TURN:
                    NewAttrText.text = DbcManager.GetAttrName(attr.Type) + " +" + attr.Value;
                    break;
                default:
                    NewAttrText.text = DbcManager.GetAttrName(attr.Type) + " +" + common.Logic.Percent(attr.Value, "0.#");
                    break;
            }

			NewAttrShowAnimator.Play("rune_new_attr_show", 0, 0f);
        }

        RuneName.color = common.Logic.GetRuneColor(runeInfo.Data.Quality);
        RuneName.GetComponent<Outline>().effectColor = common.Logic.GetRuneOutline(runeInfo.Data.Quality);

        if (runeInfo.Data.PrefixType == commdef.RUNE_PREFIX.RP_NONE)
        {
            PrefixContainer.SetActive(false);
        }
        else
        {
            PrefixContainer.SetActive(true);

            garravex.RunePrefix _rune_prefix = DbcManager.GetRunePrefix(runeInfo.Data.PrefixType);
            PrefixName.text = DbcManager.GetGlobalText(_rune_prefix.name_lang_id);
            PrefixValue.text = System.String.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_rune_set), _rune_prefix.set_count);
        }

        RuneName.text = common.Logic.GetRuneFullName(runeInfo.Data.Type, runeInfo.Data.Quality, runeInfo.Data.SlotId, runeInfo.Data.PrefixType, runeInfo.Data.Level);

        garravex.Config config = DbcManager.GetConfig();
        // At max level or above the cost reads 0 and the after-upgrade text hides, so up_cost is
        // indexed only by levels below max.
        if (runeInfo.Data.Level >= config.rune_max_level)
        {
            AfterRuneUpText.gameObject.SetActive(false);
            RuneUpCost.text = "0";
        }
        else
        {
            AfterRuneUpText.gameObject.SetActive(true);

            garravex.RuneUp cfgRuneUp = DbcManager.GetRuneUp(runeInfo.Data.Star);
            // Cost table is chosen by star and indexed by current level, e.g. a level 3 rune shows
            // up_cost[3].
            RuneUpCost.text = cfgRuneUp.up_cost[runeInfo.Data.Level].ToString();
        }

        MainAttrUp.Refresh(runeInfo.Data);

        TooltipRunePrefixSlot.PrefixType = runeInfo.Data.PrefixType;

        // -1 matches no row, so without a reply no extra attribute is highlighted.
        int attrUpIndex = pbAttrUp == null ? -1 : pbAttrUp.attr_index;

        // Rows past the rune's extra attributes, or all rows when its list is null, are hidden.
        for (int i = 0; i < ExtraAttrList.Length; ++i)
        {
            if (runeInfo.Data.ExtraAttrList != null && i < runeInfo.Data.ExtraAttrList.Count)
            {
                ExtraAttrList[i].gameObject.SetActive(true);
                ExtraAttrList[i].Refresh(runeInfo.Data.ExtraAttrList[i].Type, runeInfo.Data.ExtraAttrList[i].Value, (i == attrUpIndex));
            }
            else
            {
                ExtraAttrList[i].gameObject.SetActive(false);
            }
        }

        // Checked before the every-third rule, so level 14 shows this text even though (14 + 1) %
        // 3 is 0.
        if (runeInfo.Data.Level == 14)
        {
            AttrUpInstruction.gameObject.SetActive(true);
            AttrUpInstruction.text = DbcManager.GetUIText(garravex.UIText.text_attr_will_improve_sharply);
        }
        else if ((runeInfo.Data.Level + 1) % 3 == 0)
        {
            AttrUpInstruction.gameObject.SetActive(true);
            // Levels such as 2, 5 and 8 get a hint. For level 5 the index is 2: with fewer than 2
            // extra attributes a new one will appear, otherwise an existing one rises.
            int extraAttrIndex = (runeInfo.Data.Level + 1) / 3;
            if (runeInfo.Data.ExtraAttrList == null || runeInfo.Data.ExtraAttrList.Count < extraAttrIndex)
            {
                AttrUpInstruction.text = DbcManager.GetUIText(garravex.UIText.text_extra_attr_appear);
            }
            else
            {
                AttrUpInstruction.text = DbcManager.GetUIText(garravex.UIText.text_up_extra_attr);
            }
        }
        else
        {
            AttrUpInstruction.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts one attempt and shows 10 minus the count, e.g. after the third call it reads 7.
    /// </summary>
    public void RuneUpLeftTimesUpdate()
    {
        mRuneUpTimes++;
        RuneUpRemainTimes.gameObject.SetActive(true);
        RuneUpRemainTimes.text = System.String.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_times_remaining), 10 - mRuneUpTimes);
    }

    /// <summary>
    /// Checks max level, then gold against the current level's cost; either failure calls RuneUpEnd
    /// and opens an alert, which also stops a ten-times run.
    /// </summary>
    public void StartRuneUp(bool isRuneUp10)
    {
        MixedRuneInfo sheetData = m_Sheet.data as MixedRuneInfo;
        RuneInfo runeInfo = common.Logic.GetRuneByRuneInfo(sheetData);

        garravex.Config config = DbcManager.GetConfig();
        if (runeInfo.Data.Level >= config.rune_max_level)
        {
            RuneUpEnd();
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_reach_max_level));
            return;
        }

        garravex.RuneUp cfgRuneUp = DbcManager.GetRuneUp(runeInfo.Data.Star);
        if (Data.PlayerDataMgr.User.BaseAttr.Gold < cfgRuneUp.up_cost[runeInfo.Data.Level])
        {
            RuneUpEnd();
            GameUI.Open(garravex.PanelId.gold_deficiency);
            return;
        }

        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);

        // The wait procedure depends on where the rune is held; a Belong value not listed starts
        // none.
        switch (sheetData.RuneBelong)
        {
            case MixedRuneInfo.Belong.rune:
                SwitchProcedure(new RuneUpProcedureBagRuneWaitUp(this, sheetData, isRuneUp10));
                break;
            case MixedRuneInfo.Belong.bag_card:
                SwitchProcedure(new RuneUpProcedureBagCardRuneWaitUp(this, sheetData, isRuneUp10));
                break;
            case MixedRuneInfo.Belong.storage_card:
                SwitchProcedure(new RuneUpProcedureStorageCardRuneWaitUp(this, sheetData, isRuneUp10));
                break;
        }
    }

    /// <summary>
    /// Ends the run once the stop flag is set or ten attempts are counted; otherwise it starts
    /// another ten-times attempt, which checks level and gold again.
    /// </summary>
    public void ContinueRuneUp()
    {
        if (mIsRuneUp10Stop || mRuneUpTimes >= 10)
        {
            RuneUpEnd();
        }
        else
        {
            StartRuneUp(true);
        }
    }

    /// <summary>
    /// Hides the mask and remaining count, shows only the two idle upgrade buttons, then drops the
    /// current procedure.
    /// </summary>
    public void RuneUpEnd()
    {
        PanelMask.SetActive(false);
        RuneUpRemainTimes.gameObject.SetActive(false);
        RuneUpBtn.gameObject.SetActive(true);
        RuneUpDisabledBtn.gameObject.SetActive(false);
        RuneUp10Btn.gameObject.SetActive(true);
        RuneUp10DisabledBtn.gameObject.SetActive(false);
        RuneUp10StopBtn.gameObject.SetActive(false);

        SwitchProcedure(null);
    }

    /// <summary>
    /// Ends the old procedure before starting the new one; null only ends the current one.
    /// </summary>
    public void SwitchProcedure(RuneUpProcedure procedure)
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

    private void OnRuneUpClick()
    {
        StartRuneUp(false);
    }

    private void OnRuneUp10Click()
    {
        // Clears the stop flag and the count before the first attempt.
        mIsRuneUp10Stop = false;
        mRuneUpTimes = 0;
        StartRuneUp(true);
    }

    private void OnRuneUp10StopClick()
    {
        // Sets the flag that ContinueRuneUp reads, so no further attempt starts from there; the
        // stop button gives way to the disabled ten-times button.
        mIsRuneUp10Stop = true;
        RuneUpRemainTimes.gameObject.SetActive(false);
        RuneUp10DisabledBtn.gameObject.SetActive(true);
        RuneUp10StopBtn.gameObject.SetActive(false);
    }
}
