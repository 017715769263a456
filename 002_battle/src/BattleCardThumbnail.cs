/*
 * Minimal battle card that shows only the unit's card slot, filled from its template id, star and
 * awakened values. Each battle update hook is empty, so HP, mana, buffs, spells and turn marks
 * never change this card. The avatar and mana-bottle getters return null and Vector3.zero, so
 * callers get no avatar or bottle position from it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BattleCardThumbnail : BattleCard
{
    // Interfaces

    public CardSlot CardSlot;

    // Base methods
    protected override void OnInitialize()
    {
        // Card slot
        CardSlot.Refresh(mOwner.UnitData.TemplateId, mOwner.UnitData.Star, mOwner.UnitData.Awakened, 0, false);

        SetImageGrayBlurOwner(gameObject);
    }

    protected override void OnDie()
    {

    }

    protected override void OnRevive()
    {

    }

    protected override void OnHpUpdate(int lastHp, int hp, int maxHp)
    {

    }

    protected override void OnActionUpdate(int step)
    {

    }

    protected override void OnManaUpdate(int mana, int maxMana)
    {

    }

    protected override void OnBuffUpdate(List<BuffInfo> list)
    {
        
    }

    protected override void OnBattleSpellStackCountUpdate(int spellId, int stackCount)
    {

    }

    protected override void OnBattleSpellUpdate()
    {
        
    }

    protected override void OnSetTurnMarkActive(bool value)
    {

    }

    protected override Sprite OnGetAvatar()
    {
        return null;
    }

    protected override Vector3 OnGetManaBottlePosition()
    {
        return Vector3.zero;
    }
}
