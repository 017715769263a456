/*
 * Popup describing one scroll type from summon data. It shows the scroll's name, either an icon
 * or, for the piece scroll, a card-piece slot, and a description. For scrolls that need more than
 * one unit, it also shows the owned count against the required count. The scroll type arrives
 * through InvokeArgs during OnPreStart.
 */
using UnityEngine;
using UnityEngine.UI;
using commdef;
using garravex;

public class PanelScrollDetail : PanelPopupLarge
{
    public Text PanelName;

    public Image ScrollIcon;

    public CardPieceSlot CardPieceSlot;

    public Text Description;

    public Text OwnCountText;

    public Text OwnCount;

    public Button CloseBtn;

    protected override void OnPreStart()
    {
        OwnCountText.text = DbcManager.GetUIText(UIText.text_own_count);

        InvokeArgs<SCROLL_TYPE>(OnOpen);
    }
    
    protected override void OnStart ()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
	}

    private void OnOpen(SCROLL_TYPE scrollType)
    {
        Summon dbc = DbcManager.GetSummon(scrollType);
        PanelName.text = DbcManager.GetGlobalText(dbc.name_lang_id);
        switch(scrollType)
        {
            // Only this piece scroll shows a card-piece slot instead of the plain icon.
            case SCROLL_TYPE.SCROLL_PIECE_IFRIT:
                ScrollIcon.gameObject.SetActive(false);
                CardPieceSlot.gameObject.SetActive(true);
                CardPieceSlot.Refresh(scrollType);
                break;
            default:
                ScrollIcon.gameObject.SetActive(true);
                CardPieceSlot.gameObject.SetActive(false);
                ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbc.icon);
                break;
        }
        
        Description.text = DbcManager.GetGlobalText(dbc.desc_lang_id);
        // The owned counter appears only when more than one scroll is needed; for example, owning
        // 3 with need_count 10 shows 3/10.
        if (dbc.need_count > 1)
        {
            OwnCount.transform.parent.gameObject.SetActive(true);
            int sroll_count;
            // TryGetValue leaves the count at 0 when the player has none of this type, giving 0/10
            // for example.
            Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out sroll_count);
            OwnCount.text = string.Format("{0}/{1}", sroll_count, dbc.need_count);
        }
        else
        {
            OwnCount.transform.parent.gameObject.SetActive(false);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
