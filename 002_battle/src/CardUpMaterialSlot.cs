/*
 * Shows one slot in the upgrade material pool. Refresh binds a card or empties the slot. Clicking
 * the slot empties it and then runs the click callback set by the owner.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 卡牌强化材料slot
/// </summary>
public class CardUpMaterialSlot : MonoBehaviour
{
	public GameObject[] MaterialStarList;
	public CardSlot CardSlot;
    public Button SlotBtn;
	private Callback mClickCallback;
	/// <summary>
	/// Write-only; the owner sets the callback it wants run after the slot clears itself.
	/// </summary>
	public Callback ClickCallback
	{
		set { mClickCallback = value; }
	}
	private CardInfo mCardInfo;//卡牌的详细信息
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
		if (mCardInfo == null)
		{
            CardSlot.gameObject.SetActive(false);
            SlotBtn.gameObject.SetActive(false);
		}
		else
		{
            CardSlot.gameObject.SetActive(true);
            SlotBtn.gameObject.SetActive(true);
			garravex.CardMaxLevel cardMaxLevel = DbcManager.GetCardMaxLevel(mCardInfo.Star);	//这张卡的最大等级数据
            // The last argument flags a card already at or above the max level for its star count.
            CardSlot.Refresh(mCardInfo.TemplateId, mCardInfo.Star, mCardInfo.Awakened, mCardInfo.Level, mCardInfo.Level >= cardMaxLevel.max_level);
		}
	}
	public void SetMaterialStar(int star)
	{
		// Only the marker at index star-1 is shown, e.g. star 3 shows element 2; 0 or a star past
		// the array shows none.
		for (int i = 0; i < MaterialStarList.Length; i++)
		{
			MaterialStarList[i].SetActive(star-1 == i);
		}
	}

	void OnSlotClick()
	{
        // The slot is cleared before the callback runs, so the callback already sees CardInfo as
        // null.
        Refresh(null);
		if (mClickCallback != null)
		{
			mClickCallback();
		}
	}
}
