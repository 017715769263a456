/*
 * Shows the card chosen for upgrading. Refresh binds a card or empties the slot, and the
 * parameterless Refresh redraws from the stored card. Clicking the slot empties it and then runs
 * the owner's callback.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 卡牌强化栏位
/// </summary>
public class CardUpSlot : MonoBehaviour
{
	public GameObject SlotEffect;
    public CardSlot CardSlot;
    public Button SlotBtn;
    private CardInfo mCardInfo;
    private Callback mClickCall;

    public Callback ClickCall
    {
        set { mClickCall = value; }
    }
    public CardInfo CardInfo
    {
        get { return mCardInfo; }
    }

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    public void Refresh(CardInfo cardInfo)
    {
        mCardInfo = cardInfo;
        Refresh();
    }
    /// <summary>
    /// A null card hides the portrait, the effect and the button together, so an empty slot can't
    /// be clicked.
    /// </summary>
    public void Refresh()
    {
		if (mCardInfo == null)
		{
            CardSlot.gameObject.SetActive(false);
			SlotEffect.SetActive(false);
            SlotBtn.gameObject.SetActive(false);
		}
		else
		{
            CardSlot.gameObject.SetActive(true);
			SlotEffect.SetActive(true);
            SlotBtn.gameObject.SetActive(true);
			garravex.CardMaxLevel cardInfo2 = DbcManager.GetCardMaxLevel(mCardInfo.Star);	//这张卡的最大等级数据
            // The last argument flags a card at or above the max level for its star count.
            CardSlot.Refresh(mCardInfo.TemplateId, mCardInfo.Star, mCardInfo.Awakened, mCardInfo.Level, mCardInfo.Level >= cardInfo2.max_level);
		}
    }

	void OnSlotClick()
	{
        // The slot is cleared first, so the callback already sees CardInfo as null.
        Refresh(null);
        if (mClickCall != null)
        {
            mClickCall();
        }
	}
}
