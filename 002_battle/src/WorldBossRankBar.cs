/*
 * One row of the world ranking list. Refresh shows sprite images for ranks 1 to 3 and plain text
 * for other ranks. It also fills in the damage, name and level and stores the player's id. The
 * detail button sends a player-detail query for that id, and the rank table handles the reply. For
 * the local player the row shows the locked button instead.
 */
using common;
using static Data;
using garravex;
using pb;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss底层排行榜里的行
public class WorldBossRankBar : ScrollCell
{
    public Image RankTop3Mark;
    public GameObject RankDigitalContainer;
    public Image RankDigital;
    public GameObject RankTextContainer;
    public Text RankText;
    public Text WorldBossDamage;
    public Text PlayerLevel;
    public Text PlayerName;
    public Button PlayerDetailBtn;
    public Text PlayerDetailBtnName;
    public Button PlayerDetailLockedBtn;
    public Text PlayerDetailLockedBtnName;

    /// <summary>
    /// Set on every Refresh, so the click handler queries whichever player the row last showed.
    /// </summary>
    private long mUserId;

    private void Start()
    {
        PlayerDetailBtnName.text = PlayerDetailLockedBtnName.text = DbcManager.GetUIText(UIText.btn_view_card);
        // Only the unlocked button gets a click listener.
        PlayerDetailBtn.onClick.AddListener(OnPlayerDetailDetailClick);
    }

    public void Refresh(worldboss.RankPlayerInfo info)
    {
        mUserId = info.user_id;

        // 排名显示
        if (info.rank <= 3)
        {
            RankTop3Mark.transform.parent.gameObject.SetActive(true);
            RankDigitalContainer.SetActive(true);
            RankTextContainer.SetActive(false);
            RankTop3Mark.sprite = Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_" + info.rank);
            RankDigital.sprite = Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_digital_" + info.rank);
            RankDigital.SetNativeSize();
        }
        else
        {
            RankTop3Mark.transform.parent.gameObject.SetActive(false);
            RankDigitalContainer.SetActive(false);
            RankTextContainer.SetActive(true);
            RankText.text = info.rank.ToString();
        }

        WorldBossDamage.text = info.total_damage.ToString(); // 伤害值
        PlayerName.text = info.name; // 玩家名
        PlayerLevel.text = "Lv." + info.level; // 玩家等级

        // 判断显示查看卡牌按钮还是查看卡牌按钮(锁定)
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

    /// <summary> 查看玩家详情 </summary>
    private void OnPlayerDetailDetailClick()
    {
        // Skips querying the local player's own id even if this handler is reached.
        if (mUserId != PlayerDataMgr.User.Id)
        {
            Session.SendMessage(OPCODE.USER_C_QUERY_PLAYER_DETAIL, new user.C_QUERY_PLAYER_DETAIL { player_id = mUserId });
        }
    }
}
