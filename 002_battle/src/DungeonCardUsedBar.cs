/*
 * Shows one entry of a card-usage ranking: card art, school, name, rank and the card's share of
 * uses as a percent. Refresh picks one of three progress styles by rank. Only the style for rank 4
 * onward has a fill bar, and Update resizes that bar every frame from the stored fraction. A null
 * info hides the bar and zeroes the template id, so clicks open nothing.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class DungeonCardUsedBar : MonoBehaviour
{
    public GameObject Container;

    public Image CardBackground;

    public Image CardIcon;

    public Text Rank;

    public Image CardSchoolIcon;

    public Text CardName;

    public RectTransform Rank1ProgressContainer;

    public Text Rank1ProgressText;

    public RectTransform Rank2And3ProgressContainer;

    public Text Rank2And3ProgressText;

    public RectTransform Rank4OnwardsProgressContainer;

    public Image Rank4OnwardsProgress;

    public Text Rank4OnwardsProgressText;

    public Button BarBtn;

    /// <summary>
    /// Scratch size for the fill; only x is derived, and y is copied from the fill's current
    /// height.
    /// </summary>
    private Vector2 mSizeDelta;

    /// <summary>
    /// Fraction of total uses in the range 0 to 1, set by Refresh only for ranks 4 onward.
    /// </summary>
    private float mRank4OnwardsProgress;

    private int mTemplateId;

    private void Update()
    {
        if (Rank4OnwardsProgressContainer.gameObject.activeSelf)
        {
            // Width follows the container's current rect each frame, so the fill stays
            // proportional if the layout resizes. For example, fraction 0.25 in a container 400
            // wide gives a fill 100 wide.
            mSizeDelta.x = mRank4OnwardsProgress * Rank4OnwardsProgressContainer.rect.width;
            mSizeDelta.y = Rank4OnwardsProgress.rectTransform.sizeDelta.y;
            Rank4OnwardsProgress.rectTransform.sizeDelta = mSizeDelta;
        }
    }

    private void Start()
    {
        BarBtn.onClick.AddListener(OnBarClick);
    }

    public void Refresh(CardUsedInfo cardUsedInfo)
    {
        if (cardUsedInfo == null)
        {
            mTemplateId = 0;
            Container.SetActive(false);
            return;
        }

        mTemplateId = cardUsedInfo.TemplateId;
        Container.SetActive(true);

        garravex.Card dbcCard = DbcManager.GetCard(mTemplateId);

        CardBackground.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_icon_bg_" + (int)dbcCard.school);
        CardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Card", dbcCard.icon);
        Rank.text = cardUsedInfo.Rank.ToString();
        CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)dbcCard.school);
        CardName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
        // All three labels get the same text, so whichever container ends up shown reads
        // correctly.
        Rank4OnwardsProgressText.text = Rank2And3ProgressText.text = Rank1ProgressText.text = common.Logic.Percent(cardUsedInfo.CountUsed, cardUsedInfo.TotalCountUsed, "0.#");

        // Every style is hidden first, so a reused bar never keeps the previous rank's style
        // alongside the new one.
        Rank1ProgressContainer.gameObject.SetActive(false);
        Rank2And3ProgressContainer.gameObject.SetActive(false);
        Rank4OnwardsProgressContainer.gameObject.SetActive(false);

        if (cardUsedInfo.Rank == 1)
        {
            Rank1ProgressContainer.gameObject.SetActive(true);
        }
        else if (cardUsedInfo.Rank == 2 || cardUsedInfo.Rank == 3)
        {
            Rank2And3ProgressContainer.gameObject.SetActive(true);
        }
        else
        {
            Rank4OnwardsProgressContainer.gameObject.SetActive(true);
            // Avoids dividing by zero when no uses are recorded. For example, 30 of 120 uses gives
            // 0.25.
            mRank4OnwardsProgress = cardUsedInfo.TotalCountUsed > 0 ? (float)cardUsedInfo.CountUsed / cardUsedInfo.TotalCountUsed : 0;
        }
    }

    private void OnBarClick()
    {
        // Zero marks a bar emptied by a null Refresh, so no detail panel opens.
        if (mTemplateId != 0)
        {
            GameUI.Open(garravex.PanelId.dungeon_card_used_detail, mTemplateId);
        }
    }
}
