/*
 * One material slot for scroll fusion. Refresh shows a scroll type's icon, name and required
 * count, or hides the contents for SCROLL_TYPE_NONE. The slot keeps the type for ScrollType. A
 * click empties the slot and then notifies the owner.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class ScrollFusionMaterialSlot : MonoBehaviour
{
    public GameObject Container;
    public Image ScrollIcon;
    public Text Count;
    public Button SlotBtn;
    public Text ScrollName;

    private Callback mClickCallback;
    private commdef.SCROLL_TYPE mScrollType;

    public Callback ClickCallback { set { mClickCallback = value; } }
    public commdef.SCROLL_TYPE ScrollType { get { return mScrollType; } }

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    public void Refresh(commdef.SCROLL_TYPE scrollType)
    {
        mScrollType = scrollType;
        if (scrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            Container.SetActive(false);
        }
        else
        {
            Container.SetActive(true);
            Summon summon = DbcManager.GetSummon(scrollType);
            ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", summon.icon);
            int hasCount;
            // hasCount is the player's owned count for this type, read from ScrollType2Count.
            Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out hasCount);
            ScrollFusion scrollFusion = DbcManager.GetScrollFusion(scrollType);
            int needCount = scrollFusion.material_cost;
            // The required count is shown in the 206,103,110 color when the player has fewer than
            // needed, e.g. owning 2 of 3, and in the 205,230,240 color otherwise.
            Count.text = hasCount < needCount ?
                UIUtility.EncodeColor(206, 103, 110, needCount.ToString()) : UIUtility.EncodeColor(205, 230, 240, needCount.ToString());
            ScrollName.text = DbcManager.GetGlobalText(summon.name_lang_id);
        }
    }

    private void OnSlotClick()
    {
        // The slot is cleared before the callback runs, so the callback already sees ScrollType as
        // SCROLL_TYPE_NONE.
        Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
        if (mClickCallback != null) mClickCallback();
    }
}
