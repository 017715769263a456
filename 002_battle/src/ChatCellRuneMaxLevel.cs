/*
 * Shows a chat line announcing a rune reaching max level: the UI text is split around a rune
 * button whose icon and name are tinted by rune quality. The rune data is kept so that a click can
 * open the rune detail panel with it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using common;

public class ChatCellRuneMaxLevel : MonoBehaviour
{
    public Text PlayerName;
    public Text Desc1;
    public Text Desc2;
    public Image RuneIcon;
    public Button RuneBtn;
    public Text RuneBtnName;

    private RuneData mRune;

    void Start()
    {
        RuneBtn.onClick.AddListener(OnRuneClick);
    }

    public void Refresh(string playerName, RuneData runeData, bool showTime = false, long timeUtc = 0)
    {
        mRune = runeData;

        PlayerName.text = playerName;
        string text = DbcManager.GetUIText(garravex.UIText.chat_notice_rune_max_level);
        string[] texts = text.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
        Desc1.text = texts[0];
        Desc2.text = showTime ?
            texts[1] + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), timeUtc))) : texts[1];
        RuneIcon.color = Logic.GetRuneColor(mRune.Quality);
        // The sprite name joins the prefix with the rune type's integer value, so each type needs
        // a sprite of that name under that path.
        RuneIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + ((int)mRune.Type));
        RuneBtnName.color = Logic.GetRuneColor(mRune.Quality);
        garravex.Rune dbcRune = DbcManager.GetRune(mRune.Type);
        RuneBtnName.text = DbcManager.GetGlobalText(dbcRune.name_lang_id);
        LayoutElement layoutElement = RuneBtn.GetComponent<LayoutElement>();
        // The button width follows the name's text width plus 50.
        layoutElement.preferredWidth = RuneBtnName.preferredWidth + 50;
    }

    private void OnRuneClick()
    {
        GameUI.Open(garravex.PanelId.chat_rune_detail, mRune);
    }
}
