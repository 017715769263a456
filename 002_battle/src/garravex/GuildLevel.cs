/*
 * Serializable guild tier record with a display name, a rank lower limit and rate, and summon
 * stone and guild point rewards.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class GuildLevel
    {
        public string name;
        public int name_lang_id;
        public int rank_lower_limit;
        public int rank_lower_rate;
        public int summon_stone_reward;
        public int base_guild_point_reward;
    }
}
