/*
 * Runs the summoning step inside the summon panel: it waits for a summon result, plays the
 * matching animation, and then hands over to SummonProcedureEnd. A result comes either from the
 * constructor arguments or from the server's scroll or piece summon reply. On success, the reply's
 * type, card template and awakened flag overwrite the fields, and PlaySummonAnimation sets an end
 * time that OnUpdate checks each frame. On failure, the panel's main view comes back, the animator
 * is hidden, the procedure is cleared and an alert opens. The skip button jumps straight to
 * SummonProcedureEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class SummonProcedureSummon : SummonProcedure
{
    private commdef.SUMMON_TYPE mSummonType;
    private int mCardTemplateId;
    private bool mAwakened;

    private bool mPerfectSummon;

    /// <summary>
    /// Stays false until an animation starts, so OnUpdate cannot move on before a result exists.
    /// </summary>
    private bool mStartSummoning;
    /// <summary>
    /// Time.time at which the current animation ends: the start time plus the clip length.
    /// </summary>
    private float mEndTime;

    public SummonProcedureSummon(PanelSummon manager, commdef.SUMMON_TYPE summonType, int cardTemplateId, bool awakened) : base(manager)
    {
        mSummonType = summonType;
        mCardTemplateId = cardTemplateId;
        mAwakened = awakened;
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.summon.S_SUMMON_SCROLL>(pb.OPCODE.SUMMON_S_SUMMON_SCROLL, OnScrollSummon);
        RegisterProtocolEvent<pb.summon.S_SUMMON_PIECE>(pb.OPCODE.SUMMON_S_SUMMON_PIECE, OnPieceSummon);

        mManager.SkipBtn.onClick.AddListener(OnSkipClick);

        // With a type or a card already given, the animation starts right away; otherwise the
        // procedure waits for a server reply.
        if (mSummonType != commdef.SUMMON_TYPE.SUMMON_TYPE_NONE || mCardTemplateId != 0)
        {
            PlaySummonAnimation();
        }
    }

    protected override void OnUpdate()
    {
        if (mStartSummoning == true && Time.time >= mEndTime)
        {
            // Moves on once the clip has run its length; the skip button makes the same switch
            // without waiting.
            mManager.SwitchProcedure(new SummonProcedureEnd(mManager, mCardTemplateId, mAwakened, mPerfectSummon));
        }
    }

    protected override void OnEnd()
    {
        // Removes every listener on SkipBtn, including any the panel may have added elsewhere, not
        // just OnSkipClick.
        mManager.SkipBtn.onClick.RemoveAllListeners();
    }

    private void OnScrollSummon(pb.summon.S_SUMMON_SCROLL msg)
    {
        if (msg.error_code == pb.summon.S_SUMMON_SCROLL.ERROR_CODE.OK)
        {
            garravex.Summon dbcSummon = DbcManager.GetSummon(msg.type);
            // The reply gives a scroll type, which is turned into a summon type through the summon
            // table because IsPerfectSummon looks ranges up by summon type.
            mSummonType = dbcSummon.summon_type;
            mCardTemplateId = msg.template_id;
            mAwakened = msg.awakened;

            PlaySummonAnimation();
        }
        else
        {
            mManager.MainContainer.SetActive(true);
            mManager.SummonAnimator.gameObject.SetActive(false);
            // The animator is hidden and the main view shown before the procedure is cleared, so
            // the panel goes back to its selection state.
            mManager.SwitchProcedure(null);

            switch (msg.error_code)
            {
                case pb.summon.S_SUMMON_SCROLL.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                case pb.summon.S_SUMMON_SCROLL.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_diamond_not_enough));
                    break;
                case pb.summon.S_SUMMON_SCROLL.ERROR_CODE.BAG_SPACE_LIMIT:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_full));
                    break;
                default:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("卡牌召唤失败，错误码：" + msg.error_code);
                    break;
            }
        }
    }

    private void OnPieceSummon(pb.summon.S_SUMMON_PIECE msg)
    {
        if (msg.error_code == pb.summon.S_SUMMON_PIECE.ERROR_CODE.OK)
        {
            // Piece summons have no summon type, and IsPerfectSummon returns false for NONE, so
            // they always play the normal animation.
            mSummonType = commdef.SUMMON_TYPE.SUMMON_TYPE_NONE;
            mCardTemplateId = msg.template_id;
            mAwakened = msg.awakened;

            PlaySummonAnimation();
        }
        else
        {
            mManager.MainContainer.SetActive(true);
            mManager.SummonAnimator.gameObject.SetActive(false);
            mManager.SwitchProcedure(null);

            switch (msg.error_code)
            {
                case pb.summon.S_SUMMON_PIECE.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                case pb.summon.S_SUMMON_PIECE.ERROR_CODE.BAG_SPACE_LIMIT:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_full));
                    break;
                case pb.summon.S_SUMMON_PIECE.ERROR_CODE.NOT_ENOUGH_PIECE:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_summon_piece_not_enough));
                    break;
                default:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("碎片召唤失败，错误码：" + msg.error_code);
                    break;
            }
        }
    }

    private bool IsPerfectSummon(commdef.SUMMON_TYPE type, int templateId, bool awakened)
    {
        if (type == commdef.SUMMON_TYPE.SUMMON_TYPE_NONE)
        {
            return false;
        }

        garravex.SummonRange dbcSummonRange = DbcManager.GetSummonRange(type);
        garravex.Card dbcCard = DbcManager.GetCard(templateId);

        Debugger.Log("召唤星级：" + dbcCard.born_star);

        // Awakened cards read the fake table one star higher than the card's born star. For
        // born_star 3, awakened reads fake_born_perfect_summon[4], and otherwise it reads
        // born_perfect_summon[3].
        return (awakened ? dbcSummonRange.fake_born_perfect_summon[dbcCard.born_star + 1] : dbcSummonRange.born_perfect_summon[dbcCard.born_star]);
    }

    private void PlaySummonAnimation()
    {
        mStartSummoning = true;

        mPerfectSummon = IsPerfectSummon(mSummonType, mCardTemplateId, mAwakened);

        if (mPerfectSummon)
        {
            mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.SummonAnimator, "summon_perfect");
            // Layer 0 from normalized time 0 restarts the clip from its beginning, even if it was
            // already playing.
            mManager.SummonAnimator.Play("summon_perfect", 0, 0);
        }
        else
        {
            mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.SummonAnimator, "summon_normal");
            mManager.SummonAnimator.Play("summon_normal", 0, 0);
        }
    }

    private void OnSkipClick()
    {
        // Uses whatever card, awakened and perfect values the fields hold at the moment of the
        // click.
        mManager.SwitchProcedure(new SummonProcedureEnd(mManager, mCardTemplateId, mAwakened, mPerfectSummon));
    }
}
