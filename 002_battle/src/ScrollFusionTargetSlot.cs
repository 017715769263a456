/*
 * Shows the result scroll of a fusion. Refresh shows its icon and name, or hides the contents for
 * SCROLL_TYPE_NONE, and keeps the type for ScrollType. A click empties the slot and then calls the
 * owner's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class ScrollFusionTargetSlot : MonoBehaviour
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
        // The count is fixed at 1 and set only here; Refresh never changes it.
        Count.text = "1";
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
            ScrollName.text = DbcManager.GetGlobalText(summon.name_lang_id);
        }
    }

    private void OnSlotClick()
    {
        // The slot is cleared first, so the callback reads SCROLL_TYPE_NONE from ScrollType.
        Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
        if (mClickCallback != null) mClickCallback();
    }
}
