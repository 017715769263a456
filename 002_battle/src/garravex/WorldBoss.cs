/*
 * Serializable world boss data. WorldBossLevel sets a damage threshold, rank limits and a diamond
 * reward for each level, and WorldBossLoot pairs a damage threshold with loot counts and rates.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class WorldBossLevel
    {
        public string name;
        public int name_lang_id;
        public int damage_need;
        public int rank_lower_limit;
        public int rank_lower_rate;
        public int diamond_reward;
    }

    [Serializable]
    public class WorldBossLoot
    {
        public string name;
        public string icon;
        public int damage_need;
        public int loot_count;
        public int loot_scroll_pack_id;
        /// <summary>
        /// Each loot kind pairs a pack id or a count with its own rate field, and these fields
        /// carry no unit or range check.
        /// </summary>
        public int loot_scroll_rate;
        public int loot_rune_pack_id;
        public int loot_rune_rate;
        public int loot_essence_pack_id;
        public int loot_essence_rate;
        public int loot_demon_card_count;
        public int loot_demon_card_rate;
        public int loot_diamond_count;
        public int loot_diamond_rate;
        public int loot_gold_count;
        public int loot_gold_rate;
    }
}
