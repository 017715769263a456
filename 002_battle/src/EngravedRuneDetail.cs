/*
 * Detail panel for a rune already engraved into a card. CardId picks the card and Refresh picks
 * the rune slot, and both Refresh and the upgrade handler look the rune up through that card and
 * slot. Upgrade reports the rune as belonging to the card, and remove opens a panel for that card
 * and slot.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 已镶嵌符石详情
/// 2015年3月10日
/// </summary>
public class EngravedRuneDetail : RuneDetail
{
    public Text RuneSetEffectDesc;
    public Button PowerupBtn;
    public Text PowerupBtnName;
    public Button RemoveBtn;
    public Text RemoveBtnName;
    public Button CloseBtn;

    private Callback<MixedRuneInfo> mRuneUpCall; // 符石升级回调
    private Callback mCloseCall; // 关闭回调
    private int mCardId; // 镶嵌卡牌对象id
    private commdef.RUNE_SLOT mSlotId;

    public Callback<MixedRuneInfo> RuneUpCall { set { mRuneUpCall = value; } }
    public Callback CloseCall { set { mCloseCall = value; } }
    public int CardId { set { mCardId = value; } }

    void Start()
    {
        PowerupBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_up);
        RemoveBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_remove);

        PowerupBtn.onClick.AddListener(OnRuneUpClick);
        RemoveBtn.onClick.AddListener(OnRemoveClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    public void Refresh(commdef.RUNE_SLOT slotId)
    {
        mSlotId = slotId;
        CardInfo cardInfo;
        // The TryGetValue results are used without checks, so CardId must be set first, and both
        // the card and the slot must have entries.
        Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(mCardId, out cardInfo);
        RuneInfo runeInfo;
        cardInfo.RuneSlotId2RuneInfo.TryGetValue(mSlotId, out runeInfo);
        Refresh(runeInfo.Data);

        RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(runeInfo.Data.Type);
    }

    private void OnRuneUpClick()
    {
        CardInfo cardInfo;
        Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(mCardId, out cardInfo);
        RuneInfo runeInfo;
        cardInfo.RuneSlotId2RuneInfo.TryGetValue(mSlotId, out runeInfo);

        // Unlike the bag rune detail, CardId is included so the upgrade knows which card holds the
        // rune.
        mRuneUpCall(new MixedRuneInfo() 
        { RuneBelong = MixedRuneInfo.Belong.bag_card, RuneType = runeInfo.Data.Type,
            SlotId = runeInfo.Data.SlotId, RuneId = runeInfo.Id, CardId = mCardId }); 
    }

    private void OnRemoveClick()
    {
        GameUI.Open(garravex.PanelId.remove_bag_card_rune, mCardId, mSlotId);
    }

    private void OnCloseClick()
    {
        mCloseCall();
    }
}
