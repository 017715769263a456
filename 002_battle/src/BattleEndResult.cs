/*
 * Base for result headers that label the finished battle by its type. The private Start looks up
 * each type's name in the data tables and shows it, or hides the label for types not listed. It
 * then calls OnStart, which is where subclasses add their own content.
 */
using garravex;
using System;
using commdef;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public abstract class BattleEndResult : MonoBehaviour
{
    public Text BattleName;

    void Start () 
	{
        switch (BattleDataMgr.Data.BattleType)
        {
            case BATTLE_TYPE.PVE_CHAPTER:
                {
                    // The battle's position inside its chapter indexes the chapter's battle name
                    // list.
                    int chapterBattleIndex = DbcManager.GetChapterBattleIndex(BattleDataMgr.Data.BattleId);
                    int chapterId = DbcManager.GetChapterId(BattleDataMgr.Data.BattleId);
                    Chapter dbcChapter = DbcManager.GetChapter(chapterId);
                    BattleName.gameObject.SetActive(true);
                    BattleName.text = DbcManager.GetGlobalText(dbcChapter.battle_name_lang_id[chapterBattleIndex]);
                    break;
                }
            case BATTLE_TYPE.PVE_ARENA_NPC:
            case BATTLE_TYPE.PVE_ARENA_DUEL:
            case BATTLE_TYPE.PVE_ARENA_REVENGE:
                {
                    BattleName.gameObject.SetActive(true);
                    BattleName.text = DbcManager.GetUIText(UIText.text_arena);
                    break;
                }
            case BATTLE_TYPE.PVE_DUNGEON:
                {
                    DungeonBattle dungeonBattle = DbcManager.GetDungeonBattle(BattleDataMgr.Data.BattleId);
                    Dungeon dungeon = DbcManager.GetDungeon(dungeonBattle.dungeon_type);
                    // The dungeon index is zero-based and shown plus one, so index 0 reads as
                    // basement 1.
                    int dungeonBattleIndex = DbcManager.GetDungeonBattleIndex(dungeonBattle.dungeon_type, BattleDataMgr.Data.BattleId);
                    BattleName.gameObject.SetActive(true);
                    BattleName.text = DbcManager.GetGlobalText(dungeon.name_lang_id) + " " + String.Format(DbcManager.GetUIText(UIText.text_dungeon_xxx_basement), dungeonBattleIndex + 1);
                    break;
                }
            case BATTLE_TYPE.PVE_SECRET:
                {
                    Card card = DbcManager.GetCard(BattleDataMgr.Data.SecretCardTemplateId);
                    // Secret battles are found by the card's born star and the basement number.
                    // That number is shown as it is, with no offset.
                    SecretBattle secretBattle = DbcManager.GetSecretBattle(card.born_star, BattleDataMgr.Data.SecretBasement);
                    Secret secret = DbcManager.GetSecret(secretBattle.type);
                    BattleName.gameObject.SetActive(true);
                    BattleName.text = DbcManager.GetGlobalText(secret.name_lang_id) + " " + String.Format(DbcManager.GetUIText(UIText.text_dungeon_xxx_basement), BattleDataMgr.Data.SecretBasement);
                    break;
                }
            case BATTLE_TYPE.PVE_TOWER:
                {
                    TowerBattle tb = DbcManager.GetTowerBattle(BattleDataMgr.Data.BattleId);
                    BattleName.gameObject.SetActive(true);
                    // Tower battles are labelled with their stage as the floor number.
                    BattleName.text = DbcManager.GetUIText(UIText.text_tower) + " " + String.Format(DbcManager.GetUIText(UIText.text_xxx_floor_number), tb.stage);
                    break;
                }
			case BATTLE_TYPE.PVE_WORLD_BOSS:
				{
                    BattleName.gameObject.SetActive(true);
                    BattleName.text = DbcManager.GetUIText (UIText.text_world_boss_name);
					break;
				}
			default:
				{
                    // Battle types not listed hide the name label entirely.
                    BattleName.gameObject.SetActive(false);
					break;
				}
		}
		OnStart ();
	}

	/// <summary>
	/// Runs after the battle name is set; subclasses fill their own widgets here.
	/// </summary>
	protected abstract void OnStart ();
}
