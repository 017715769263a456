/// <summary>
/// 卡牌强化过程：结束
/// </summary>
public class CardUpProcedureEnd : CardUpProcedure
{
    private CardUpInfo mCardUpInfo;
    private PanelCardUpResult mCardUpResultPanel;

    public CardUpProcedureEnd(PanelCardUp manager, CardUpInfo cardUpInfo, PanelCardUpResult cardUpResultPanel)
        : base(manager)
    {
        mCardUpInfo = cardUpInfo;
        mCardUpResultPanel = cardUpResultPanel;
    }

    protected override void OnStart()
    {
        mCardUpResultPanel.PanelBtn.onClick.RemoveAllListeners();
        mCardUpResultPanel.PanelBtn.gameObject.SetActive(false);
        // The manager is refreshed before any spell popup opens. OnUpdate is empty, so the Ok
        // listener added below is the only way to leave this step.
        mManager.Refresh();

        // GetSpellInfo returns one entry per spell level gained. The spell_level_up panel opens
        // only when at least one level was gained.
        System.Collections.Generic.List<SpellInfo> list = GetSpellInfo();
        if (list.Count > 0)
            GameUI.Open(garravex.PanelId.spell_level_up, list);

        // Clicking Ok calls SwitchProcedure(null).
        mCardUpResultPanel.OkBtn.onClick.AddListener(OnOkClick);
    }

    protected override void OnUpdate()
    {

    }

    protected override void OnEnd()
    {
        // Closes the result panel, shows the main container again and hides the card animator.
        // This reverses what CardUpProcedureEvolvePrepare switched on and off.
        GameUI.Close(garravex.PanelId.card_up_result);
        mManager.MainContainer.SetActive(true);
        mManager.CardUpAnimator.gameObject.SetActive(false);

        // Only the first category that still has an unsigned reward opens the evolve reward panel.
        commdef.EVOLVE_CATEGORY category = GetUnsignedInEvolveCategory();
        if (category != commdef.EVOLVE_CATEGORY.EC_NONE)
            GameUI.Open(garravex.PanelId.evolve_reward, category);
    }

    /// <summary>
    /// Spell ids come from the awakened or normal data of the card's template and line up by index
    /// with the before/after level arrays. For example, before {2,1,1} and after {4,1,1} yield
    /// spell_id_1 at level 3, then at level 4.
    /// </summary>
    private System.Collections.Generic.List<SpellInfo> GetSpellInfo()
    {
        // 比较战技等级
        CardInfo card = Data.PlayerDataMgr.User.CardId2BagCardInfo[mCardUpInfo.CardId];
        garravex.Card dbcCard = DbcManager.GetCard(card.TemplateId);
        garravex.Card.Data data = card.Awakened ? dbcCard.awakened_data : dbcCard.normal_data;
        int[] spellId = { data.spell_id_1, data.spell_id_2, data.spell_id_3 };
        System.Collections.Generic.List<SpellInfo> result = new System.Collections.Generic.List<SpellInfo>();
        // Walks AfterSpellLevel, BeforeSpellLevel and spellId with one index. GetCardUpInfo builds
        // both level arrays with three entries.
        for (int i = 0; i < mCardUpInfo.AfterSpellLevel.Length; i++)
        {
            if (mCardUpInfo.AfterSpellLevel[i] > mCardUpInfo.BeforeSpellLevel[i])
            {
                for (int j = mCardUpInfo.BeforeSpellLevel[i] + 1; j <= mCardUpInfo.AfterSpellLevel[i]; j++)
                    result.Add(new SpellInfo() { Id = spellId[i], Level = j });
            }
        }

        return result;
    }

    /// <summary>
    /// Checks categories from EC_FIRST_5_STAR up to, but not including, EC_MAX in enum order. It
    /// returns the first category whose reward list has an entry not yet SignedIn. Categories
    /// missing from the dictionary are skipped, and EC_NONE means none is pending.
    /// </summary>
    private commdef.EVOLVE_CATEGORY GetUnsignedInEvolveCategory()
    {
        for (commdef.EVOLVE_CATEGORY iter = commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR; iter < commdef.EVOLVE_CATEGORY.EC_MAX; iter++)
        {
            EvolveRewardInfo info;
            if (Data.PlayerDataMgr.User.EvolveCategory2RewardInfo.TryGetValue(iter, out info))
            {
                for (int i = 0; i < info.RewardInfoList.Count; i++)
                {
                    if (!info.RewardInfoList[i].SignedIn)
                        return iter;
                }
            }
        }

        return commdef.EVOLVE_CATEGORY.EC_NONE;
    }

    private void OnOkClick()
    {
        mManager.SwitchProcedure(null);
    }
}
