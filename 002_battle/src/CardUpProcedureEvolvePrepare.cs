/*
 * Starts a card evolution by hiding the main container, showing the card animator with the target
 * card and its materials, playing the prepare animation and sending the evolve request. The server
 * reply arrives in OnCardEvolve. On success it clears the panel's slots and stores the
 * before/after data. OnUpdate moves to CardUpProcedureEvolve only when the animation has ended and
 * that data exists. On failure the reply restores the panel, switches to a null procedure and
 * shows an alert matching the error code.
 */
using UnityEngine;

/// <summary>
/// 卡牌强化过程：进化准备
/// </summary>
public class CardUpProcedureEvolvePrepare : CardUpProcedure
{
    private int mCardId;
    private System.Collections.Generic.List<int> mMaterialList;
    /// <summary>
    /// Stays null until a successful evolve reply arrives. OnUpdate waits on it, so without such a
    /// reply this step keeps running after the animation ends.
    /// </summary>
    private CardUpInfo mCardUpInfo;
    private float mEndTime;

    public CardUpProcedureEvolvePrepare(PanelCardUp manager, int cardId, System.Collections.Generic.List<int> materialList)
        : base(manager)
    {
        mCardId = cardId;
        mMaterialList = materialList;
    }

    protected override void OnStart()
    {
        // The reply handler is registered before the request is sent below.
        RegisterProtocolEvent<pb.card.S_EVOLVE>(pb.OPCODE.CARD_S_EVOLVE, OnCardEvolve);
        
        mManager.MainContainer.SetActive(false);
        mManager.CardUpAnimator.gameObject.SetActive(true);

        // SetMaterial reads the main card from the bag dictionary through its indexer, so mCardId
        // must be in the player's bag.
        SetMaterial(mCardId, mMaterialList);
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.CardUpAnimator, "card_up_prepare");
        mManager.CardUpAnimator.Play("card_up_prepare", 0, 0f);

        // The request carries the main card id plus every material id, in list order.
        pb.card.C_EVOLVE protocol = new pb.card.C_EVOLVE();
        protocol.card_id = mCardId;
        for (int i = 0; i < mMaterialList.Count; i++)
            protocol.material_card_id.Add(mMaterialList[i]);
        Session.SendMessage(pb.OPCODE.CARD_C_EVOLVE, protocol);
    }

    protected override void OnUpdate()
    {
        // Both conditions must hold: the prepare clip has finished and a successful reply has set
        // mCardUpInfo. The material count selects the next animation.
        if (Time.time >= mEndTime && mCardUpInfo != null)
            mManager.SwitchProcedure(new CardUpProcedureEvolve(mManager, mMaterialList.Count, mCardUpInfo));
    }

    protected override void OnEnd()
    {

    }

    private void OnCardEvolve(pb.card.S_EVOLVE msg)
    {
        // An error code of 0 is success; every other value takes the failure branch.
        if (msg.error_code == 0)
        {
            // 刷新卡本界面信息
            mManager.CardUpSlot.Refresh((CardInfo)null);

            for (int i = 0; i < mManager.MaterialSlotList.Length; i++)
            {
                mManager.MaterialSlotList[i].Refresh(null);
                mManager.MaterialSlotList[i].SetMaterialStar(0);
            }

            // Copies the reply's before/after attributes and spell levels into the CardUpInfo that
            // OnUpdate hands to the evolve step.
            mCardUpInfo = GetCardUpInfo(msg.card_id, msg.attr_before, msg.attr_after, msg.spell_before, msg.spell_after);
        }
        else 
        {
            // Reverses the container and animator changes made in OnStart before showing the
            // alert.
            mManager.MainContainer.SetActive(true);
            mManager.CardUpAnimator.gameObject.SetActive(false);
            mManager.SwitchProcedure(null);

            switch (msg.error_code)
            {
                case pb.card.S_EVOLVE.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                case pb.card.S_EVOLVE.ERROR_CODE.NOT_ENOUGH_MATERIAL:
                    // The alert text is formatted with the main card's star three times. If the
                    // card is no longer in the bag, no alert opens for this code.
                    CardInfo info;
                    if (Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(mCardId, out info))
                        GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_card_evolve_material_count_error), info.Star, info.Star, info.Star));
                    break;
                // A material-count mismatch and a star mismatch share the star-error text.
                case pb.card.S_EVOLVE.ERROR_CODE.MATERIAL_COUNT_NOT_MATCH:
                case pb.card.S_EVOLVE.ERROR_CODE.NEED_SAME_STAR:
                    CardInfo info2;
                    if (Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(mCardId, out info2))
                        GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_card_evolve_material_star_error), info2.Star, info2.Star, info2.Star));
                    break;
                case pb.card.S_EVOLVE.ERROR_CODE.ALREADY_MAX_STAR:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_max_star_card_cannot_evolve));
                    break;
                case pb.card.S_EVOLVE.ERROR_CODE.NEED_MAX_LEVEL:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_max_level_card_can_evolve));
                    break;
                case pb.card.S_EVOLVE.ERROR_CODE.CANT_BE_MAIN_CARD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_main_card_cannot_been_material));
                    break;
                case pb.card.S_EVOLVE.ERROR_CODE.CARD_IN_ARENA_DEFENSE:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_defense_card_cannot_been_material));
                    break;
                case pb.card.S_EVOLVE.ERROR_CODE.CARD_LOCKED:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_locked_card_cannot_been_material));
                    break;
                // Any unlisted code shows the generic alert and logs the code.
                default:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("卡牌进化失败，错误码：" + msg.error_code);
                    break;
            }
        }
    }

    /// <summary>
    /// Copies star, exp, level, hp, attack and defense for both before and after. The three spell
    /// levels are packed into arrays in slot order 1 to 3, which CardUpProcedureEnd walks by index.
    /// </summary>
    private CardUpInfo GetCardUpInfo(int cardId, pb.card.PowerupAttrInfo beforeAttr, pb.card.PowerupAttrInfo afterAttr, pb.common.CardSpells beforeSpell, pb.common.CardSpells afterSpell)
    {
        CardUpInfo result = new CardUpInfo();
        result.CardId = cardId;
        result.BeforeAttr = new CardUpInfo.CardUpAttr();
        result.BeforeAttr.Star = beforeAttr.star;
        result.BeforeAttr.Exp = beforeAttr.exp;
        result.BeforeAttr.Level = beforeAttr.level;
        result.BeforeAttr.Hp = beforeAttr.hp;
        result.BeforeAttr.Attack = beforeAttr.attack;
        result.BeforeAttr.Defense = beforeAttr.defense;
        result.AfterAttr = new CardUpInfo.CardUpAttr();
        result.AfterAttr.Star = afterAttr.star;
        result.AfterAttr.Exp = afterAttr.exp;
        result.AfterAttr.Level = afterAttr.level;
        result.AfterAttr.Hp = afterAttr.hp;
        result.AfterAttr.Attack = afterAttr.attack;
        result.AfterAttr.Defense = afterAttr.defense;
        result.BeforeSpellLevel = new int[] { beforeSpell.spell_level_1, beforeSpell.spell_level_2, beforeSpell.spell_level_3 };
        result.AfterSpellLevel = new int[] { afterSpell.spell_level_1, afterSpell.spell_level_2, afterSpell.spell_level_3 };
        return result;
    }

    /// <summary>
    /// Sets the avatar background from the card's school number (card_school_bg_ plus the number)
    /// and the avatar image from the template, then picks display slots by material count.
    /// </summary>
    private void SetMaterial(int cardId, System.Collections.Generic.List<int> materialList)
    {
        CardInfo info = Data.PlayerDataMgr.User.CardId2BagCardInfo[cardId];
        garravex.Card dbcCard = DbcManager.GetCard(info.TemplateId);
        mManager.CardUpAvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)dbcCard.school);
        mManager.CardUpAvatarBackground.SetNativeSize();
        mManager.CardUpAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", dbcCard.image);
        mManager.CardUpAvatar.SetNativeSize();

        // 放置到最近的中心点
        System.Collections.Generic.List<CardSlot> slotList = new System.Collections.Generic.List<CardSlot>();
        // Slot choice by count: 1 uses CardUpMaterial012[0]; 2 uses 012[1] and [2]; 3 uses all of
        // 012; 4 uses 012[1], 012[2], 34[0] and 34[1]. Any other count, including 0, uses all five
        // slots.
        if (materialList.Count == 1)
            slotList.Add(mManager.CardUpMaterial012[0]);
        else if (materialList.Count == 2)
        {
            slotList.Add(mManager.CardUpMaterial012[1]);
            slotList.Add(mManager.CardUpMaterial012[2]);
        }
        else if (materialList.Count == 3)
        {
            slotList.Add(mManager.CardUpMaterial012[0]);
            slotList.Add(mManager.CardUpMaterial012[1]);
            slotList.Add(mManager.CardUpMaterial012[2]);
        }
        else if (materialList.Count == 4)
        {
            slotList.Add(mManager.CardUpMaterial012[1]);
            slotList.Add(mManager.CardUpMaterial012[2]);
            slotList.Add(mManager.CardUpMaterial34[0]);
            slotList.Add(mManager.CardUpMaterial34[1]);
        }
        else
        {
            slotList.Add(mManager.CardUpMaterial012[0]);
            slotList.Add(mManager.CardUpMaterial012[1]);
            slotList.Add(mManager.CardUpMaterial012[2]);
            slotList.Add(mManager.CardUpMaterial34[0]);
            slotList.Add(mManager.CardUpMaterial34[1]);
        }

        for (int i = 0; i < materialList.Count; i++)
        {
            // Materials beyond the chosen slots are not shown. A material id missing from the bag
            // is logged and its slot keeps its previous contents.
            if (i < slotList.Count)
            {
                CardInfo materialCard;
                if (!Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(materialList[i], out materialCard))
                {
                    Debugger.LogError("卡牌进化，未找到对应的材料卡牌，卡牌Id:" + materialList[i]);
                    continue;
                }

                slotList[i].Refresh(materialCard.TemplateId, materialCard.Star, materialCard.Awakened, materialCard.Level, false);
            }
        }
    }
}
