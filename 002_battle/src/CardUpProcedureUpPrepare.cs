/*
 * Runs the first step of a card power-up. OnStart hides the main container, shows the power-up
 * animator, fills the avatar and material slots, plays "card_up_prepare" and sends C_POWER_UP with
 * the main card and its materials. The S_POWER_UP reply is handled by OnCardUp. On success it
 * clears the selection slots and builds mCardUpInfo. On failure it restores the UI, leaves the
 * procedure and shows an alert. OnUpdate moves on to CardUpProcedureUp only when the prepare
 * animation has ended and mCardUpInfo is set, so whichever of the two finishes later decides when
 * the switch happens.
 */
using UnityEngine;
using pb;
using common;
using System.Collections.Generic;

/// <summary>
/// 卡牌强化准备动画
/// </summary>
public class CardUpProcedureUpPrepare : CardUpProcedure
{
    /// <summary>
    /// 主卡牌Id
    /// </summary>
    private int mCardId;

    /// <summary>
    /// 材料列表
    /// </summary>
    private List<int> mMaterialList;

    /// <summary>
    /// 强化信息
    /// </summary>
    private CardUpInfo mCardUpInfo;

    /// <summary>
    /// 动画播放结束时间
    /// </summary>
    private float mEndTime;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="manager">管理对象</param>
    /// <param name="cardId">主卡牌Id</param>
    /// <param name="materialList">材料列表</param>
    public CardUpProcedureUpPrepare(PanelCardUp manager, int cardId, List<int> materialList)
        : base(manager)
    {
        // The main card Id is read twice in OnStart: once to fill the avatar and once as the
        // card_id of the request.
        mCardId = cardId;
        // The list is kept by reference. Its Count is read again in OnUpdate to choose which
        // "card_up_N" animation the next procedure plays.
        mMaterialList = materialList;
    }

    /// <summary>
    /// 流程开始
    /// </summary>
    protected override void OnStart()
    {
        // The handler is registered before the request is sent later in this method, so it is in
        // place when the reply arrives.
        RegisterProtocolEvent<card.S_POWER_UP>(OPCODE.CARD_S_POWER_UP, OnCardUp);
        // 隐藏容器
        mManager.MainContainer.SetActive(false);
        // 显示卡牌强化动画物体
        mManager.CardUpAnimator.gameObject.SetActive(true);
        // 设置卡牌强化资料
        SetMaterial(mCardId, mMaterialList);
        // 强化公主动画
        mEndTime = Time.time + Logic.GetAnimationLength(mManager.CardUpAnimator, "card_up_prepare");
        // mEndTime is taken from the clip length before the clip starts. OnUpdate compares it
        // against Time.time.
        mManager.CardUpAnimator.Play("card_up_prepare", 0, 0.0f);

        // 发送消息
        var data = new card.C_POWER_UP();
        // Until the reply is handled, mCardUpInfo stays null, which holds OnUpdate in this
        // procedure even after the animation has ended.
        data.card_id = mCardId;
        for (var i = 0; i < mMaterialList.Count; ++i)
            data.material_card_id.Add(mMaterialList[i]);
        // The material Ids go in the same order as mMaterialList, which is also the order
        // SetMaterial places them into slots.
        Session.SendMessage(OPCODE.CARD_C_POWER_UP, data);
    }

    /// <summary>
    /// 流程帧更新
    /// </summary>
    protected override void OnUpdate()
    {
        // 直接播放动画
        if (Time.time >= mEndTime && mCardUpInfo != null)
            mManager.SwitchProcedure(new CardUpProcedureUp(mManager, mMaterialList.Count, mCardUpInfo));
    }

    /// <summary>
    /// 流程结束
    /// </summary>
    protected override void OnEnd()
    {
    }

    /// <summary>
    /// 卡牌强化回调
    /// </summary>
    /// <param name="msg">数据</param>
    private void OnCardUp(card.S_POWER_UP msg)
    {
        // Only OK produces a CardUpInfo. Every other code takes the else branch and never sets it.
        if (msg.error_code == card.S_POWER_UP.ERROR_CODE.OK)
        {
            // 刷新槽位
            mManager.CardUpSlot.Refresh();
            // Every material selection slot is emptied and its star display reset to 0, because
            // the materials were used up by the successful request.
            for (var i = 0; i < mManager.MaterialSlotList.Length; ++i)
            {
                mManager.MaterialSlotList[i].Refresh(null);
                mManager.MaterialSlotList[i].SetMaterialStar(0);
            }
            // 执行动画
            mCardUpInfo = GetCardUpInfo(msg.card_id, msg.attr_before, msg.attr_after, msg.spell_before, msg.spell_after);
        }
        else
        {
            // This undoes the hiding done in OnStart, so the player sees the selection screen
            // again.
            mManager.MainContainer.SetActive(true);
            // 隐藏卡牌强化动画物体
            mManager.CardUpAnimator.gameObject.SetActive(false);
            // 回到待机流程
            mManager.SwitchProcedure(null);

            // 弹出提醒对话框
            switch (msg.error_code)
            {
                // Each known error code maps to one alert text. Only the default case also writes
                // the code to the error log.
                case card.S_POWER_UP.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                case card.S_POWER_UP.ERROR_CODE.NOT_ENOUGH_MATERIAL:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_please_select_material_card));
                    break;
                case card.S_POWER_UP.ERROR_CODE.FULL_LEVEL_AND_SPELL:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_contain_not_spell_up_material));
                    break;
                case card.S_POWER_UP.ERROR_CODE.CANT_BE_MAIN_CARD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_main_card_cannot_been_material));
                    break;
                case card.S_POWER_UP.ERROR_CODE.CARD_IN_ARENA_DEFENSE:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_defense_card_cannot_been_material));
                    break;
                case card.S_POWER_UP.ERROR_CODE.CARD_LOCKED:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_locked_card_cannot_been_material));
                    break;
                // The default case covers codes not listed above, such as a new server code.
                default:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("卡牌强化失败，错误码：" + msg.error_code);
                    break;
            }
        }
    }

    /// <summary>
    /// 获取强化信息
    /// </summary>
    /// <param name="cardId">强化的卡牌Id</param>
    /// <param name="beforeAttr">强化前属性</param>
    /// <param name="afterAttr">强化后属性</param>
    /// <param name="beforeSpell">强化前技能</param>
    /// <param name="afterSpell">强化后技能</param>
    /// <returns>强化信息</returns>
    private CardUpInfo GetCardUpInfo(int cardId, card.PowerupAttrInfo beforeAttr, card.PowerupAttrInfo afterAttr,
        pb.common.CardSpells beforeSpell, pb.common.CardSpells afterSpell)
    {
        // The six attribute fields are copied one to one. Spell levels become three-element
        // arrays, where index 0 holds spell_level_1 and index 2 holds spell_level_3.
        return new CardUpInfo {
            CardId = cardId,
            BeforeAttr = new CardUpInfo.CardUpAttr { Star = beforeAttr.star, Exp = beforeAttr.exp, Level = beforeAttr.level, Hp = beforeAttr.hp, Attack = beforeAttr.attack, Defense = beforeAttr.defense },
            AfterAttr = new CardUpInfo.CardUpAttr { Star = afterAttr.star, Exp = afterAttr.exp, Level = afterAttr.level, Hp = afterAttr.hp, Attack = afterAttr.attack, Defense = afterAttr.defense },
            BeforeSpellLevel = new int[] { beforeSpell.spell_level_1, beforeSpell.spell_level_2, beforeSpell.spell_level_3 },
            AfterSpellLevel = new int[] { afterSpell.spell_level_1, afterSpell.spell_level_2, afterSpell.spell_level_3 },
        };
    }

    /// <summary>
    /// 设置材料
    /// </summary>
    /// <param name="cardId">卡牌Id</param>
    /// <param name="materialList">材料卡牌列表</param>
    private void SetMaterial(int cardId, List<int> materialList)
    {
        // The main card is read with a direct lookup, unlike the materials below, which use
        // TryGetValue and skip missing entries.
        var card = Data.PlayerDataMgr.User.CardId2BagCardInfo[cardId];
        var cardTemp = DbcManager.GetCard(card.TemplateId);
        // The background sprite name ends in the integer value of the school. For example, school
        // value 2 gives "card_school_bg_2".
        mManager.CardUpAvatarBackground.sprite = Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)cardTemp.school);
        mManager.CardUpAvatarBackground.SetNativeSize();
        mManager.CardUpAvatar.sprite = Logic.LoadSprite("Prefab/Card", cardTemp.image);
        mManager.CardUpAvatar.SetNativeSize();

        // 组装槽位
        var slotList = new List<CardSlot>();
        // The material count picks the slot layout: 1 uses slot 0; 2 uses slots 1 and 2; 3 uses
        // slots 0–2; 4 uses slots 1 and 2 plus both Material34 slots. Any other count, including 0
        // or more than 5, fills all five slots.
        if (materialList.Count == 1)
        {
            slotList.Add(mManager.CardUpMaterial012[0]);
        }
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

        // The i < slotList.Count guard drops extra materials. With 6 materials only the first 5
        // are shown. With 0 the loop does nothing, even though the else branch built five slots.
        for (var i = 0; i < materialList.Count; ++i)
            if (i < slotList.Count)
            {
                CardInfo materialCardInfo;
                // A material missing from the bag is logged and skipped, and its slot is left as
                // it was.
                if (!Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(materialList[i], out materialCardInfo))
                {
                    Debugger.LogError("卡牌强化，未找到对应的材料卡牌，卡牌Id:" + materialList[i]);
                    continue;
                }
                slotList[i].Refresh(materialCardInfo.TemplateId, materialCardInfo.Star, materialCardInfo.Awakened, materialCardInfo.Level, false);
            }
    }
}
