/*
 * Shows one gem cell. Setting ManaType also changes the icon to the sprite the battle config maps
 * to that mana type. Position is the cell's index: it is passed to ClickCall when SlotBtn is
 * clicked, and GemDragger reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemSlot : MonoBehaviour
{
    public RectTransform SlotRectTrans;
    public Image Icon;
    public Animator AnimatorCtrl;
    public ParticleSystem AllyExchangeEffect;
    public ParticleSystem EnemyExchangeEffect;
    public Button SlotBtn;

    private Callback<int> mClickCall;
    public Callback<int> ClickCall
    {
        set { mClickCall = value; }
    }

    private commdef.MANA mManaType;
    public commdef.MANA ManaType
    {
        set
        {
            mManaType = value;
            // The icon comes from the config's ManaType2GemIcon lookup for the new mana type.
            Icon.sprite = Data.BattleDataMgr.Config.ManaType2GemIcon[value];
        }

        get { return mManaType; }
    }

    private int mPosition;
    public int Position
    {
        get { return mPosition; }
        set { mPosition = value; }
    }

    private void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    private void OnSlotClick()
    {
        // Clicks do nothing until ClickCall has been set.
        if (null != mClickCall)
            mClickCall(Position);
    }
}
