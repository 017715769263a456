/*
 * Sell confirmation for a bag rune, with a second step for valuable runes. The first popup shows
 * the sell price. On OK, a rune with star 5 or more, or level 9 or more, reopens this same panel
 * with hintAgain set to warn again; other runes are sold right away. On the second popup, OK
 * always sells.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data;
using pb;

using Object = UnityEngine.Object;

public class PanelSellRuneConfirm : PanelConfirm
{
	int mRuneId;
	bool mHintAgain;

    protected override void OnBegin()
    {
		InvokeArgs<int,bool>(OnOpen);
    }

	void OnOpen(int runeId,bool hintAgain )
    {
		mRuneId = runeId;
		mHintAgain = hintAgain;
		// runeInfo is read only in the price branch; the hint text has no number in it.
		RuneInfo runeInfo = common.Logic.GetBagRune(runeId);
		if (hintAgain)
		{
			SetContent(DbcManager.GetUIText(garravex.UIText.popup_sell_high_quality_rune_hint));
		}
		else
		{
			SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_sell_with_gold), runeInfo.Price));
		}
	}

    protected override void OnOkClick()
    {
        // The popup is closed first, so opening sell_rune again below creates a fresh instance
        // with the hint flag set.
        OnCancelClick();
		if ( mHintAgain )
		{
			Session.SendMessage(OPCODE.RUNE_C_SELL, new rune.C_SELL { rune_id = mRuneId });
			SeManager.Play(PlayerDataMgr.Config.SeComSell); 
		}
		else
		{
			RuneInfo runeInfo = common.Logic.GetBagRune(mRuneId);
			// For example, star 5 at level 1 or star 2 at level 9 asks a second time, while star 4
			// at level 8 sells at once.
			if ( runeInfo.Data.Star >= 5 || runeInfo.Data.Level >= 9 )
			{
				GameUI.Open(garravex.PanelId.sell_rune,mRuneId,true);
			}
			else
			{
				Session.SendMessage(OPCODE.RUNE_C_SELL, new rune.C_SELL { rune_id = mRuneId });
				SeManager.Play(PlayerDataMgr.Config.SeComSell); 
			}
		}
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
