/*
 * Shows one row of the world arena ranking from a server RankPlayerInfo. Ranks up to 3 use a medal
 * sprite and a digit sprite loaded by rank number; higher ranks use plain text. On the player's
 * own row the view button is swapped for a locked copy, which gets no listener here. Clicking the
 * view button on another row sends a player-detail query with the stored user id.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data;
using garravex;
using pb;

public class ArenaWorldRankBar : ScrollCell
{
    public Image RankTop3Mark = null;
    public GameObject RankDigitalContainer = null;
    public Image RankDigital = null;
    public GameObject RankTextContainer = null;
    public Text RankText = null;
    public Text ArenaPoint = null;
    public Text PlayerLevel = null;
    public Text PlayerName = null;
    public Button PlayerDetailBtn = null;
    public Text PlayerDetailBtnName = null;
    public Button PlayerDetailLockedBtn = null;
    public Text PlayerDetailLockedBtnName = null;

    private long mUserId = 0;

    private void Start()
    {
        // Both buttons share the same label text.
        PlayerDetailLockedBtnName.text = PlayerDetailBtnName.text = DbcManager.GetUIText(UIText.btn_view_card);

        PlayerDetailBtn.onClick.AddListener(OnPlayerDetailClick);
    }

    public void Refresh(arena.RankPlayerInfo info)
    {
        mUserId = info.user_id;

        // Rank 2, for example, loads "arena_rank_2" and "arena_rank_digital_2". The medal is
        // toggled through its parent object, and SetNativeSize resizes the digit image to its new
        // sprite.
        if (info.arena_rank <= 3)
        {
            RankTop3Mark.transform.parent.gameObject.SetActive(true);
            RankDigitalContainer.SetActive(true);
            RankTextContainer.SetActive(false);

            RankTop3Mark.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_" + info.arena_rank);
            RankDigital.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_digital_" + info.arena_rank);
            RankDigital.SetNativeSize();
        }
        else
        {
            RankTop3Mark.transform.parent.gameObject.SetActive(false);
            RankDigitalContainer.SetActive(false);
            RankTextContainer.SetActive(true);

            RankText.text = info.arena_rank.ToString();
        }

        ArenaPoint.text = info.arena_piont.ToString();
        PlayerName.text = info.name;
        PlayerLevel.text = "Lv." + info.level;

        if (info.user_id == PlayerDataMgr.User.Id)
        {
            PlayerDetailBtn.gameObject.SetActive(false);
            PlayerDetailLockedBtn.gameObject.SetActive(true);
        }
        else
        {
            PlayerDetailBtn.gameObject.SetActive(true);
            PlayerDetailLockedBtn.gameObject.SetActive(false);
        }
    }

    private void OnPlayerDetailClick()
    {
        // Repeats the own-row check from Refresh, so no query is sent for the player's own id.
        if (mUserId != PlayerDataMgr.User.Id)
        {
            Session.SendMessage(OPCODE.USER_C_QUERY_PLAYER_DETAIL, new user.C_QUERY_PLAYER_DETAIL
            {
                player_id = mUserId
            });
        }
    }
}
