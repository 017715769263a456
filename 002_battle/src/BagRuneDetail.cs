/*
 * Detail panel for a rune in the bag, built on RuneDetail. Refresh(int) remembers the rune id and
 * shows the rune's data and set-effect text, and each button handler later looks the rune up again
 * by that id. CardId is the card the rune would be engraved onto, and the owning screen supplies
 * the callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包符石详情
/// 2015年3月10日
/// </summary>
public class BagRuneDetail : RuneDetail
{
    public Text RuneSetEffectDesc;
    public Button EngraveBtn;
    public Text EngraveBtnName;
    public Button PowerupBtn;
    public Text PowerupBtnName;
    public Button SellBtn;
    public Text SellBtnName;
    public Button CloseBtn;

    private Callback<MixedRuneInfo> mRuneUpCall; // 符石升级回调
    private Callback mCloseCall; // 关闭回调
    private int mCardId; // 镶嵌卡牌对象id
    private int mRuneId;

    public Callback<MixedRuneInfo> RuneUpCall { set { mRuneUpCall = value; } }
    public Callback CloseCall { set { mCloseCall = value; } }

    public int CardId { set { mCardId = value; } }

    void Start()
    {
        EngraveBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_engrave);
        PowerupBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_up);
        SellBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_sell);

        EngraveBtn.onClick.AddListener(OnEngraveClick);
        PowerupBtn.onClick.AddListener(OnRuneUpClick);
        SellBtn.onClick.AddListener(OnSellClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    public void Refresh(int runeId)
    {
        // Kept so that each button handler can fetch the rune again when it is clicked.
        mRuneId = runeId;
        RuneInfo runeInfo = common.Logic.GetBagRune(runeId);
        Refresh(runeInfo.Data);

        RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(runeInfo.Data.Type);
    }

    private void OnEngraveClick()
    {
        // A card id of 0 means there is no target card, so engraving does nothing.
        if (0 == mCardId)
            return;

        RuneInfo runeInfo = common.Logic.GetBagRune(mRuneId);
        CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[mCardId];
        // If the card already has a rune in this rune's slot, the replace panel opens; otherwise
        // the plain engrave panel opens.
        if (cardInfo.RuneSlotId2RuneInfo.ContainsKey(runeInfo.Data.SlotId))
            GameUI.Open(garravex.PanelId.engrave_rune_replace, mCardId, mRuneId, false);
        else
            GameUI.Open(garravex.PanelId.engrave_rune, mCardId, mRuneId);
    }

    private void OnRuneUpClick()
    {
        RuneInfo runeInfo = common.Logic.GetBagRune(mRuneId);
        // RuneUpCall is invoked with no null check, so it has to be set before this button is
        // clicked. The rune is tagged as belonging to the bag.
        mRuneUpCall(new MixedRuneInfo()
        {
            RuneBelong = MixedRuneInfo.Belong.rune,
            RuneType = runeInfo.Data.Type,
            SlotId = runeInfo.Data.SlotId,
            RuneId = runeInfo.Id
        });
    }

    private void OnSellClick()
    {
        GameUI.Open(garravex.PanelId.sell_rune, mRuneId, false);
    }

    private void OnCloseClick()
    {
        mCloseCall();
    }
}
