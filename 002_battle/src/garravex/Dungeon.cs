/*
 * Serializable dungeon data. DungeonBattle ties a battle id to a dungeon type, a formation and a
 * monster pack, while Dungeon holds display text, opening rules and rune loot settings.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class DungeonBattle
    {
        public int battle_id;
        public commdef.DUNGEON_TYPE dungeon_type;
        public commdef.FORMATION_TYPE monster_formation_type;
        public int monster_pack_id;
    }

    [Serializable]
    public class Dungeon
    {
        [Serializable]
        public class ImproveLootRateInfo
        {
            public int basement;
            public commdef.RUNE_TYPE rune_type;
        }

        public string name;
        public int name_lang_id;
        public string battle_bg;
        public bool always_open;
        /// <summary>
        /// Uses System.DayOfWeek, so stored values run from Sunday as 0 to Saturday as 6.
        /// </summary>
        public DayOfWeek open_weekday;
        public bool is_loot_rune;
        public commdef.RUNE_TYPE[] loot_rune_type;
        public string loot_desc;
        public int loot_desc_lang_id;
        public string loot_icon;
        public ImproveLootRateInfo[] improve_loot_rate_info;
    }
}
