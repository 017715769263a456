/*
 * One row of the fusion material list: Refresh binds a scroll type, also storing it on the toggle,
 * and fills the icon, name, star range and owned count from the summon table and player data.
 * Update resizes the name every frame so that it fills the name row, less the star badge when that
 * badge is shown, and less the layout spacing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollFusionBar : ScrollCell
{
    public Image ScrollIcon;

    [Space]
    public RectTransform ScrollNameLayout;
    public Text ScrollName;

    [Space]
    public RectTransform SummonStarLayout;
    public Text SummonStar;

    [Space]
    public GameObject ScrollCountLayout;
    public Text ScrollCountText;
    public Text ScrollCount;

    [Space]
    public UIToggle BarToggle;

    private HorizontalLayoutGroup mScrollNameLayoutGroup;
    private LayoutElement mScrollNameLayoutElement;

    private commdef.SCROLL_TYPE mScrollType;

    public commdef.SCROLL_TYPE ScrollType
    {
        get
        {
            return mScrollType;
        }
    }

    /// <summary>
    /// Caches the layout components that Update reads every frame.
    /// </summary>
    private void Start()
    {
        ScrollCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
        mScrollNameLayoutGroup = ScrollNameLayout.GetComponent<HorizontalLayoutGroup>();
        mScrollNameLayoutElement = ScrollName.GetComponent<LayoutElement>();
    }

    private void Update()
    {
        if (SummonStarLayout.gameObject.activeSelf)
        {
            // Example: a row 300 wide with a 60 wide badge and spacing 10 leaves the name 230.
            mScrollNameLayoutElement.preferredWidth = ScrollNameLayout.sizeDelta.x - SummonStarLayout.sizeDelta.x - mScrollNameLayoutGroup.spacing;
        }
        else
        {
            mScrollNameLayoutElement.preferredWidth = ScrollNameLayout.sizeDelta.x - mScrollNameLayoutGroup.spacing;
        }

    }

    public void Refresh(commdef.SCROLL_TYPE scrollType)
    {
        mScrollType = scrollType;
        // The toggle carries the type so that the fusion panel's change handler can tell which bar
        // was picked.
        BarToggle.data = scrollType;

        garravex.Summon cfgSummon = DbcManager.GetSummon(scrollType);

        ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", cfgSummon.icon);
        ScrollName.text = DbcManager.GetGlobalText(cfgSummon.name_lang_id);
        SetSummonStar(cfgSummon.summon_type);

        int ownCount = 0;
        // Types the player does not own show 0.
        Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out ownCount);

        ScrollCount.text = ownCount.ToString();
    }

    private void SetSummonStar(commdef.SUMMON_TYPE type)
    {
        // Hidden first, so summon types that no case below lists show no star badge.
        SummonStarLayout.gameObject.SetActive(false);

        switch (type)
        {
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_123:
                SummonStar.text = "1~3";
                SummonStarLayout.gameObject.SetActive(true);
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_345:
            case commdef.SUMMON_TYPE.FIRE_345:
            case commdef.SUMMON_TYPE.WATER_345:
            case commdef.SUMMON_TYPE.WOOD_345:
            case commdef.SUMMON_TYPE.LIGHT_DARK_345:
            case commdef.SUMMON_TYPE.SPECIAL_345:
                SummonStar.text = "3~5";
                SummonStarLayout.gameObject.SetActive(true);
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_45:
            case commdef.SUMMON_TYPE.SPECIAL_45:
                SummonStar.text = "4~5";
                SummonStarLayout.gameObject.SetActive(true);
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_5:
            case commdef.SUMMON_TYPE.SPECIAL_5:
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_IFRIT:
                SummonStar.text = "5";
                SummonStarLayout.gameObject.SetActive(true);
                break;
        }
    }
}
