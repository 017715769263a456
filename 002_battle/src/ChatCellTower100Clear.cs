/*
 * Shows a chat line announcing a tower cleared at a given difficulty. The UI text is split around
 * a tower button labelled with the tower text and the difficulty name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using common;

public class ChatCellTower100Clear : MonoBehaviour
{
    public Text PlayerName;
    public Text Desc1;
    public Text Desc2;
    public Button TowerBtn;
    public Text TowerBtnName;

    public void Refresh(string playerName, commdef.TOWER_DIFFICULTY difficulty, bool showTime = false, long timeUtc = 0)
    {
        PlayerName.text = playerName;
        string text = DbcManager.GetUIText(garravex.UIText.chat_tower_100_clear);
        string[] texts = text.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
        Desc1.text = texts[0];
        Desc2.text = showTime ?
            texts[1] + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), timeUtc))) : texts[1];
        // GeneralChatCell passes the difficulty by message type, either normal or hard.
        TowerBtnName.text = DbcManager.GetUIText(garravex.UIText.text_tower) + " " + Logic.GetTowerDifficultyName(difficulty);
        LayoutElement layoutElement = TowerBtn.GetComponent<LayoutElement>();
        // The button width is the label width plus 50.
        layoutElement.preferredWidth = TowerBtnName.preferredWidth + 50;
    }
}
