/*
 * Shared base for guild battle member cells. Start sets the battle-info button label and click
 * handler, then calls OnStart for subclass setup. Subclasses call BaseRefresh with member data; it
 * stores the member id and sets the name, level, defense, position and arena icons. The stored id
 * is what the battle-info click opens, and 0 means no member is bound.
 */
using commdef;
using UnityEngine;
using UnityEngine.UI;

public abstract class GuildBattleMemberBarBase : ScrollCell {

  public Text MemberName;
  public GameObject LeaderIcon;
  public GameObject ViceLeaderIcon;
  public GameObject DefenseIcon;

  public Text MemberLevel;
  public GameObject ArenaNo1LevelIcon;
  public ArenaStar ArenaStar;

  public Button BattleInfoBtn;
  public Text BattleInfoBtnName;

  /// <summary>
  /// Set by BaseRefresh or directly by subclasses; 0 disables the battle-info click.
  /// </summary>
  protected long mMemberId;

  void Start() {
    BattleInfoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_battle_info);
    BattleInfoBtn.onClick.AddListener(OnBattleInfoClick);

    OnStart();
  }

  protected abstract void OnStart();

  protected void BaseRefresh(long memberId, int memberLevel, string memberName, commdef.GUILD_POSITION position,
                             commdef.ARENA_LEVEL arenaLevel, bool isDefenser) {
    mMemberId = memberId;
    MemberLevel.text = "Lv." + memberLevel;
    MemberName.text = memberName;
    DefenseIcon.SetActive(isDefenser);

    // Leader and vice-leader icons are mutually exclusive; any other position hides both.
    switch (position) {
      case commdef.GUILD_POSITION.GP_LEADER:
        LeaderIcon.SetActive(true);
        ViceLeaderIcon.SetActive(false);
        break;
      case commdef.GUILD_POSITION.GP_VICE_LEADER:
        LeaderIcon.SetActive(false);
        ViceLeaderIcon.SetActive(true);
        break;
      default:
        LeaderIcon.SetActive(false);
        ViceLeaderIcon.SetActive(false);
        break;
    }

    // AL_NONE hides both arena indicators, AL_LEGEND shows only the top-level icon, and every
    // other level shows stars for the inner level returned by GetArenaLevelType.
    switch (arenaLevel) {
      case commdef.ARENA_LEVEL.AL_NONE: {
          ArenaNo1LevelIcon.SetActive(false);
          ArenaStar.gameObject.SetActive(false);
          break;
        };
      case commdef.ARENA_LEVEL.AL_LEGEND: {
          ArenaNo1LevelIcon.SetActive(true);
          ArenaStar.gameObject.SetActive(false);
          break;
        }
      default: {
          ArenaNo1LevelIcon.SetActive(false);
          ArenaStar.gameObject.SetActive(true);
          int innerLevel;
          garravex.ArenaLevelType levelType = common.Logic.GetArenaLevelType(arenaLevel, out innerLevel);
          ArenaStar.Refresh(levelType, innerLevel);
          break;
        }
    }
  }

  void OnBattleInfoClick() {
    if (mMemberId != 0L) {
      GameUI.Open(garravex.PanelId.guild_battle_member_battle_info, mMemberId);
    }
  }
}
