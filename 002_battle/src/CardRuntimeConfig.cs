/*
 * Holds per-card layout settings set in the inspector: sibling types for charge and strike,
 * mana-bottle and buff scale, plus the card's starting sibling index recorded in Awake.
 */
using UnityEngine;

public class CardRuntimeConfig : MonoBehaviour  
{
    [Tooltip("卡牌蓄力时的层级类型")]
    public CardSiblingType CardChargeSiblingType;

    [Tooltip("卡牌撞击时的层级类型")]
    public CardSiblingType CardStrikeSiblingType;

    [Tooltip("法力瓶缩放")]
    public float ManaBottleScale = 1;

    [Tooltip("Buff缩放")]
    public float BuffScale = 1;

    int mSiblingIndex;

    public int SiblingIndex
    {
        get { return mSiblingIndex; }
    }

    void Awake()
    {
        mSiblingIndex = transform.GetSiblingIndex();
    }
}
