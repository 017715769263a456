/*
 * Serializable tower data. TowerBattle describes a stage by difficulty, stage number, energy cost
 * and monster stats, and TowerStageLoot describes one reward by its type, resource or scroll kind,
 * and count.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class TowerBattle
    {
        public int id;
        public commdef.TOWER_DIFFICULTY difficulty;
        public int stage;
        public string battle_bg;
        public int energy_cost;
        public int monster_level;
        public int monster_star;
        /// <summary>
        /// Unlike DungeonBattle, which holds a single pack id, a tower stage lists several monster
        /// pack ids in an array.
        /// </summary>
        public int[] monster_pack_id;
    }

    [Serializable]
    public class TowerStageLoot
    {
        public commdef.TOWER_REWARD reward_type;
        public commdef.GAME_RESOURCE_TYPE resource_type;
        public commdef.SCROLL_TYPE scroll_type;
        public int reward_count;
    }
}
