/*
 * Holds one chosen summon option in the summon panel and shows it as either a card piece or a
 * scroll icon. When the slot goes from empty to filled, Refresh replays the slot animation.
 * Clicking the slot empties it first and then calls ClickCall, so the owner sees SummonInfo as
 * null.
 */
using UnityEngine;
using UnityEngine.UI;

public class SummonSlot : MonoBehaviour
{
    public Animator AnimatorCtrl;
    public GameObject SlotEffect;
    public CardPieceSlot CardPieceSlot;
    public Image ScrollIcon;
    public Button SlotBtn;

    private Callback mClickCall;
    private SummonInfo mSummonInfo;

    public Callback ClickCall
    {
        set { mClickCall = value; }
    }

    public SummonInfo SummonInfo
    {
        get { return mSummonInfo; }
    }

    private void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    public void Refresh(SummonInfo summonInfo)
    {
        // The previous info is kept only to decide whether to replay the fill animation.
        SummonInfo lastSummonInfo = mSummonInfo;
        mSummonInfo = summonInfo;

        if (mSummonInfo != null)
        {
            if (lastSummonInfo == null || (mSummonInfo.ScrollType != lastSummonInfo.ScrollType && mSummonInfo.CardPieceTemplateId != lastSummonInfo.CardPieceTemplateId))
            {
                AnimatorCtrl.Play("summon_slot", 0, 0);
            }
        }

        // A null info hides everything, including the button, so an empty slot cannot be clicked.
        if (mSummonInfo == null)
        {
            this.CardPieceSlot.gameObject.SetActive(false);
            ScrollIcon.gameObject.SetActive(false);
            SlotBtn.gameObject.SetActive(false);
        }
        else
        {
            SlotBtn.gameObject.SetActive(true);

            switch (mSummonInfo.ScrollType)
            {
                // NONE and PIECE_IFRIT are drawn with the card piece view; every other scroll type
                // uses its icon from the summon table.
                case commdef.SCROLL_TYPE.SCROLL_TYPE_NONE:
                case commdef.SCROLL_TYPE.SCROLL_PIECE_IFRIT:
                    this.CardPieceSlot.gameObject.SetActive(true);
                    ScrollIcon.gameObject.SetActive(false);

                    this.CardPieceSlot.Refresh(mSummonInfo.ScrollType, mSummonInfo.CardPieceTemplateId, false, 0);

                    break;
                default:
                    this.CardPieceSlot.gameObject.SetActive(false);
                    ScrollIcon.gameObject.SetActive(true);

                    garravex.Summon dbcSummon = DbcManager.GetSummon(mSummonInfo.ScrollType);
                    ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
                    break;
            }
        }
    }

    private void OnSlotClick()
    {
        // The slot is cleared before the callback runs, so the callback reads a null SummonInfo.
        Refresh(null);

        if (mClickCall != null)
        {
            mClickCall();
        }
    }
}
