/*
 * Battle card for the world boss that loads one fixed card image into its avatar and flips the
 * card at initialization. Every battle update hook is empty, and the avatar and mana-bottle
 * getters return null and Vector3.zero.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class BattleCardWorldBoss : BattleCard
{
    // Interfaces
    public Image Avatar;

    // Base methods
    protected override void OnInitialize()
    {
        // The sprite is fixed rather than read from unit data, so every world boss card shows the
        // same picture.
        Avatar.sprite = common.Logic.LoadSprite("Prefab/Card", "card_world_boss");
        CardReverse();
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
