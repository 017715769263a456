/// <summary>
/// Confirmation popup that shows a max-level-card notice. It is opened with the PanelCardUp, the
/// card id and the material ids. On Ok it closes and checks two conditions before opening
/// card_up_consume with those same arguments. If every spell is already at its top level, or no
/// material can raise spells, an alert opens instead. Cancel only closes the popup.
/// </summary>
public class PanelCardUpSpellOnlyConfirm : PanelConfirm
{
    private PanelCardUp mManager;
    private int mCardId;
    private System.Collections.Generic.List<int> mMaterialList;

    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_max_level_card_only_spell_up));
        InvokeArgs<PanelCardUp, int, System.Collections.Generic.List<int>>(OnOpen);
    }

    private void OnOpen(PanelCardUp manager, int cardId, System.Collections.Generic.List<int> materialList)
    {
        mManager = manager;
        mCardId = cardId;
        mMaterialList = materialList;
    }

    private bool IsAllSpellMaxLevel(int cardId)
    {
        CardInfo card = Data.PlayerDataMgr.User.CardId2BagCardInfo[cardId];
        System.Collections.Generic.List<SpellInfo> spellInfo = common.Logic.GetCardSpell(card.TemplateId, card.Awakened, card.Spell1Level, card.Spell2Level, card.Spell3Level);
        for (int i = 0; i < spellInfo.Count; i++)
        {
            garravex.Spell dbcSpell = DbcManager.GetSpell(spellInfo[i].Id);
            // A spell's top level is its level_up table length plus one; three entries make level
            // 4 the top.
            if (spellInfo[i].Level < dbcSpell.level_up.Length + 1)
                return false;
        }
        return true;
    }

    private bool IsSpellPowerupMaterialExist(int cardId, System.Collections.Generic.List<int> materialList)
    {
        CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[cardId];
        garravex.Card dbcCard = DbcManager.GetCard(cardInfo.TemplateId);
        garravex.Config dbcConfig = DbcManager.GetConfig();
        for (int i = 0; i < materialList.Count; i++)
        {
            CardInfo materialCardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[materialList[i]];
            // A material qualifies if it is the configured demon card template or shares the main
            // card's family, and one qualifying material is enough. Every id is read through the
            // indexer, so all of them must be in the bag.
            if (materialCardInfo.TemplateId == dbcConfig.demon_card_template_id)
                return true;

            garravex.Card dbcMaterialCard = DbcManager.GetCard(materialCardInfo.TemplateId);
            if (dbcCard.family == dbcMaterialCard.family)
                return true;
        }
        return false;
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        if (IsAllSpellMaxLevel(mCardId))
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_all_spell_max_level));
        else if (!IsSpellPowerupMaterialExist(mCardId, mMaterialList))
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_contain_not_spell_up_material));
        else
            GameUI.Open(garravex.PanelId.card_up_consume, mManager, mCardId, mMaterialList);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
