/*
 * Final summon stage: it plays the end animation and opens the result panel with the card's
 * template id and flags. It stays active until that panel closes, then ends itself through the
 * panel; OnEnd shows the main view again and refreshes the lists and currencies.
 */
using commdef;
using garravex;
using pb;
using UnityEngine;

public class SummonProcedureEnd : SummonProcedure
{
    int mCardTemplateId;
    bool mAwakened;
    bool mPerfectSummon;

    public SummonProcedureEnd(PanelSummon manager, int cardTemplateId, bool awakened, bool perfectSummon)
        : base(manager)
    {
        mCardTemplateId = cardTemplateId;
        mAwakened = awakened;
        mPerfectSummon = perfectSummon;
    }

    protected override void OnStart()
    {
        RegisterGlobalEvent<PanelId>(GameEvent.PanelClose, OnPanelClose);

        mManager.SummonAnimator.Play("summon_end", 0, 0f);
        GameUI.Open(PanelId.summon_result, mCardTemplateId, mAwakened, mPerfectSummon);
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnEnd()
    {
        mManager.MainContainer.SetActive(true);
        mManager.SummonAnimator.gameObject.SetActive(false);
        mManager.Refresh();
    }

    /// <summary>
    /// Closing any other panel is ignored.
    /// </summary>
    void OnPanelClose(PanelId panelId)
    {
        if (panelId == PanelId.summon_result)
        {
            mManager.SwitchProcedure(null);
        }
    }
}
