/*
 * Serializable description of an arena opponent: its display name, avatar, formation and school,
 * the dialog ids used on entering, winning and losing, its rewards, and monster packs keyed by the
 * player's level range.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class ArenaNpc
    {
        [Serializable]
        public class Dialog
        {
            public int battle_enter_dialog_id;
            public int battle_win_dialog_id;
            public int battle_lose_dialog_id;
        }

        [Serializable]
        public class MonsterPack
        {
            public int user_level_range;
            public int pack_id;
        }

        public string name;
        public int name_lang_id;
        public string avatar_prefab_name;
        public commdef.FORMATION_TYPE monster_formation_type;
        public commdef.SCHOOL school;
        public Dialog dialog;
        public int trigger_chapter_id;
        public int diamond_reward;
        public int glory_reward;
        /// <summary>
        /// Each entry pairs a user_level_range value with the pack_id that goes with it.
        /// </summary>
        public MonsterPack[] monster_pack;
    }
}
