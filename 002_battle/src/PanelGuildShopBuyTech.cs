/*
 * Shows a guild tech, typed as a GloryTech row, with its level effects, and offers the next level
 * while below the maximum. The current level comes from the user's guild tech level map and
 * defaults to 0. The maximum is read through GetGloryTechMaxLevel and level rows through
 * GetGuildTechLevel. Buy opens the guild tech buy confirm panel with the same tech.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildShopBuyTech : PanelShopBuyTech
{
    private garravex.GloryTech mDbcGuildTech;

    public PanelGuildShopBuyTech()
    {
    }

    protected override void OnPreBegin()
    {
        this.InvokeArgs<garravex.GloryTech>(OnOpen);
    }

    protected override void OnBegin()
    {
    }

    private void OnOpen(garravex.GloryTech dbcGuildTech)
    {
        mDbcGuildTech = dbcGuildTech;
        PanelName.text = DbcManager.GetGlobalText(mDbcGuildTech.name_lang_id);
        TechIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", mDbcGuildTech.icon);
        Description.text = DbcManager.GetGlobalText(mDbcGuildTech.desc_lang_id);

        int currentLevel;
        // An absent entry leaves currentLevel at 0, so the panel shows the tech as unlearned and
        // offers level 1.
        Data.PlayerDataMgr.User.GuildTechId2Level.TryGetValue(mDbcGuildTech.id, out currentLevel);
        int maxLevel = DbcManager.GetGloryTechMaxLevel(mDbcGuildTech.id);
        if (currentLevel < maxLevel)
        {
            if (0 == currentLevel)
            {
                TechLevel.text = "Lv.1";
                CurrentLevelDesc.gameObject.SetActive(false);
                NextLevelDesc.gameObject.SetActive(true);
                NextLevelDesc.text = GetLevelDesc(mDbcGuildTech, 1);
            }
            else
            {
                // Level 3 below the maximum, for example, shows Lv.3->Lv.4 with the current and
                // next effects.
                TechLevel.text = string.Format("Lv.{0}->Lv.{1}", currentLevel, currentLevel + 1);
                CurrentLevelDesc.gameObject.SetActive(true);
                NextLevelDesc.gameObject.SetActive(true);
                CurrentLevelDesc.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_current_level), 
                    GetLevelDesc(mDbcGuildTech, currentLevel));
                NextLevelDesc.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_next_level), 
                    GetLevelDesc(mDbcGuildTech, currentLevel + 1));
            }

            BuyBtn.gameObject.SetActive(true);
            CancelBtn.gameObject.SetActive(true);
            OkBtn.gameObject.SetActive(false);
        }
        else
        {
            // At max level only the current effect shows, in the next-level text with the
            // current-level label, and OK replaces Buy.
            TechLevel.text = "Lv." + currentLevel;
            CurrentLevelDesc.gameObject.SetActive(false);
            NextLevelDesc.gameObject.SetActive(true);
            NextLevelDesc.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_current_level), GetLevelDesc(mDbcGuildTech, currentLevel));

            BuyBtn.gameObject.SetActive(false);
            CancelBtn.gameObject.SetActive(false);
            OkBtn.gameObject.SetActive(true);
        }
    }

    private string GetLevelDesc(garravex.GloryTech dbcGuildTech, int level)
    {
        string desc = DbcManager.GetGlobalText(mDbcGuildTech.level_desc_lang_id);
        garravex.GuildTechLevel dbcGuildTechLevel = DbcManager.GetGuildTechLevel(dbcGuildTech.id, level);
        // Unlike the glory tech panel, every level's parameter goes through common.Logic.Percent
        // with "0.#"; there is no raw-number case.
        desc = string.Format(desc, common.Logic.Percent(dbcGuildTechLevel.param, "0.#"));

        return desc;
    }

    protected override void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.guild_tech_buy_confirm, mDbcGuildTech);
    }
}
