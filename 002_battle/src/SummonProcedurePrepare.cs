/*
 * First summon stage, started right after the request is sent: it hides the main view, plays the
 * prepare animation and listens for the scroll or piece summon reply. A successful reply only
 * stores the summon type, card template id and awakened flag. Once the animation length has
 * passed, OnUpdate hands them to SummonProcedureSummon. A failed reply restores the main view,
 * ends the stage and shows an alert that matches the error code.
 */
using commdef;
using garravex;
using pb;
using UnityEngine;

public class SummonProcedurePrepare : SummonProcedure
{
    /// <summary>
    /// Filled by the success handlers and passed on when the timer runs out.
    /// </summary>
    SUMMON_TYPE mSummonType;
    int mCardTemplateId;
    bool mAwakened;
    float mEndTime;

    public SummonProcedurePrepare(PanelSummon manager)
        : base(manager)
    {
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<summon.S_SUMMON_SCROLL>(OPCODE.SUMMON_S_SUMMON_SCROLL, OnScrollSummon);
        RegisterProtocolEvent<summon.S_SUMMON_PIECE>(OPCODE.SUMMON_S_SUMMON_PIECE, OnPieceSummon);

        mManager.MainContainer.SetActive(false);
        mManager.SummonAnimator.gameObject.SetActive(true);

        // The end time comes from the clip length, e.g. a current time of 10.0 s and a 2.5 s clip
        // give 12.5.
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.SummonAnimator, "summon_prepare");
        mManager.SummonAnimator.Play("summon_prepare", 0, 0f);
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
        {
            // Checked each frame; switching replaces this stage, so the transition happens once.
            mManager.SwitchProcedure(new SummonProcedureSummon(mManager, mSummonType, mCardTemplateId, mAwakened));
        }
    }

    protected override void OnEnd()
    {
    }

    #region Listener
    void OnScrollSummon(summon.S_SUMMON_SCROLL msg)
    {
        if (msg.error_code == summon.S_SUMMON_SCROLL.ERROR_CODE.SUCCESS)
        {
            var summon = DbcManager.GetSummon(msg.type);
            mSummonType = summon.summon_type;
            mCardTemplateId = msg.template_id;
            mAwakened = msg.awakened;
        }
        else
        {
            // Restored here because OnEnd is empty, so ending the stage alone would leave the
            // animator showing.
            mManager.MainContainer.SetActive(true);
            mManager.SummonAnimator.gameObject.SetActive(false);
            mManager.SwitchProcedure(null);

            switch (msg.error_code)
            {
                case summon.S_SUMMON_SCROLL.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_gold_not_enough));
                    break;
                case summon.S_SUMMON_SCROLL.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_diamond_not_enough));
                    break;
                case summon.S_SUMMON_SCROLL.ERROR_CODE.BAG_SPACE_LIMIT:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_bag_full));
                    break;
                case summon.S_SUMMON_SCROLL.ERROR_CODE.USER_LEVEL_LIMIT:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_summon_level_not_enough));
                    break;
                default:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                    // Unlisted codes get a generic alert and a log entry with the code.
                    Debugger.LogError("卡牌召唤失败，错误码：" + msg.error_code);
                    break;
            }
        }
    }

    void OnPieceSummon(summon.S_SUMMON_PIECE msg)
    {
        if (msg.error_code == summon.S_SUMMON_PIECE.ERROR_CODE.SUCCESS)
        {
            // No summon table row is read for piece summons, so SUMMON_TYPE_NONE marks them for
            // the next stage.
            mSummonType = SUMMON_TYPE.SUMMON_TYPE_NONE;
            mCardTemplateId = msg.template_id;
            mAwakened = msg.awakened;
        }
        else
        {
            mManager.MainContainer.SetActive(true);
            mManager.SummonAnimator.gameObject.SetActive(false);
            mManager.SwitchProcedure(null);
            switch (msg.error_code)
            {
                case summon.S_SUMMON_PIECE.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_gold_not_enough));
                    break;
                case summon.S_SUMMON_PIECE.ERROR_CODE.BAG_SPACE_LIMIT:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_bag_full));
                    break;
                case summon.S_SUMMON_PIECE.ERROR_CODE.NOT_ENOUGH_PIECE:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_summon_piece_not_enough));
                    break;
                default:
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                    Debugger.LogError("碎片召唤失败，错误码：" + msg.error_code);
                    break;
            }
        }
    }
    #endregion
}
