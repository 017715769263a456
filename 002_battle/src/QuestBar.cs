/*
 * Abstract scroll-list row shared by achievement and daily-quest rows. It holds every widget that
 * the subclasses toggle between the completed, claimable and in-progress looks. Start fills the
 * fixed labels and routes the receive button to the subclass's OnReceiveClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class QuestBar : ScrollCell
{
    public GameObject ReceiveBackground;
    public GameObject QuestingBackground;
    public GameObject QuestMask;
    public Image ReceiveMark;
    public Image QuestingMark;
    public Image CompletedMark;
    public Text QuestNameQuesting;
    public Text QuestNameSubmit;
    public Text QuestNameCompleted;
    public Text QuestDesc;
    public GameObject QuestRewardBarContainer;
    public QuestRewardBar[] QuestRewardBarList;
    public GameObject QuestingContainer;
    public Text QuestingText;
    public Text ExpiredTime;
    public Text CompletedText;
    public Button ReceiveBtn;
    public Text ReceiveBtnName;

    #region quest bar method

    /// <summary>
    /// Each subclass sends its own claim message using the id stored by its Refresh.
    /// </summary>
    protected abstract void OnReceiveClick();

    #endregion quest bar method

    #region ScrollCell Implement
    /// <summary>
    /// Runs once, when Unity starts the component. It sets only text that never changes between
    /// rows; the per-row state is left to the subclasses' Refresh.
    /// </summary>
    private void Start()
    {
        QuestingText.text = DbcManager.GetUIText(garravex.UIText.text_underway);
        CompletedText.text = DbcManager.GetUIText(garravex.UIText.text_completed);
        ReceiveBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_receive_reward);

        // The abstract method is bound here, so the subclass's override is what runs on click.
        ReceiveBtn.onClick.AddListener(OnReceiveClick);
    }
    #endregion ScrollCell Implement
}
