/*
 * Shows a glory tech's name, icon, description and level effect, and offers an upgrade while its
 * level is below the maximum. The player's level comes from the user's glory tech level map and is
 * 0 when absent. GetLevelDesc builds each displayed effect from the tech's level description
 * template and that level's parameter. Buy closes this panel and opens the glory tech buy confirm
 * panel with the same tech.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGloryShopBuyTech : PanelShopBuyTech
{
    private garravex.GloryTech mDbcGloryTech;

    public PanelGloryShopBuyTech()
    {
    }

    protected override void OnPreBegin()
    {
        this.InvokeArgs<garravex.GloryTech>(OnOpen);
    }

    protected override void OnBegin()
    {
    }

    private void OnOpen(garravex.GloryTech dbcGloryTech)
    {
        mDbcGloryTech = dbcGloryTech;
        PanelName.text = DbcManager.GetGlobalText(mDbcGloryTech.name_lang_id);
        TechIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", mDbcGloryTech.icon);
        Description.text = DbcManager.GetGlobalText(mDbcGloryTech.desc_lang_id);

        int currentLevel;
        // A missing entry leaves currentLevel at 0, which is the unlearned case handled below.
        Data.PlayerDataMgr.User.GloryTechId2Level.TryGetValue(mDbcGloryTech.id, out currentLevel);
        int maxLevel = DbcManager.GetGloryTechMaxLevel(mDbcGloryTech.id);
        if (currentLevel < maxLevel)
        {
            // At level 0 there is no current effect, so only level 1's effect shows. Level 2 of a
            // max of 5 instead shows Lv.2->Lv.3 with both effects.
            if (0 == currentLevel)
            {
                TechLevel.text = "Lv.1";
                CurrentLevelDesc.gameObject.SetActive(false);
                NextLevelDesc.gameObject.SetActive(true);
                NextLevelDesc.text = GetLevelDesc(mDbcGloryTech, 1);
            } else {
                TechLevel.text = string.Format("Lv.{0}->Lv.{1}", currentLevel, currentLevel + 1);
                CurrentLevelDesc.gameObject.SetActive(true);
                NextLevelDesc.gameObject.SetActive(true);
                CurrentLevelDesc.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_current_level),
                    GetLevelDesc(mDbcGloryTech, currentLevel));
                NextLevelDesc.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_next_level),
                    GetLevelDesc(mDbcGloryTech, currentLevel + 1));
            }

            BuyBtn.gameObject.SetActive(true);
            CancelBtn.gameObject.SetActive(true);
            OkBtn.gameObject.SetActive(false);
        } else {
            // At max level the current effect goes into the next-level text, labelled as current,
            // and only OK remains.
            TechLevel.text = "Lv." + currentLevel;
            CurrentLevelDesc.gameObject.SetActive(false);
            NextLevelDesc.gameObject.SetActive(true);
            NextLevelDesc.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_current_level),
                GetLevelDesc(mDbcGloryTech, currentLevel));

            BuyBtn.gameObject.SetActive(false);
            CancelBtn.gameObject.SetActive(false);
            OkBtn.gameObject.SetActive(true);
        }
	}

    private string GetLevelDesc(garravex.GloryTech dbcGloryTech, int level)
    {
        // Both callers pass mDbcGloryTech, so the template and the level row come from the same
        // tech.
        string desc = DbcManager.GetGlobalText(mDbcGloryTech.level_desc_lang_id);
        garravex.GloryTechLevel dbcGloryTechLevel = DbcManager.GetGloryTechLevel(dbcGloryTech.id, level);
        // Energy and ticket caps insert the raw parameter. Every other type inserts it passed
        // through common.Logic.Percent with the "0.#" format.
        switch (dbcGloryTechLevel.tech_type)
        {
            case commdef.TECH_TYPE.TEC_MAX_ENERGY:
            case commdef.TECH_TYPE.TEC_MAX_TICKET:
                desc = string.Format(desc, dbcGloryTechLevel.param);
                break;
            default:
            {
                desc = string.Format(desc, common.Logic.Percent(dbcGloryTechLevel.param, "0.#"));
            }
            break;
        }

        return desc;
    }

    protected override void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.glory_tech_buy_confirm, mDbcGloryTech);
    }
}
