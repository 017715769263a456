/*
 * Serializable secret area data. SecretBattle gives the star, basement, type, energy cost and the
 * monsters' formation, star and level for a battle, while Secret holds the name, background and
 * loot display text.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class SecretBattle
    {
        public int star;
        public int basement;
        public commdef.SECRET_TYPE type;
        public int energy_cost;
        public commdef.FORMATION_TYPE monster_formation_type;
        public int monster_star;
        public int monster_level;
    }

    [Serializable]
    public class Secret
    {
        public string name;
        public int name_lang_id;
        public string battle_bg;
        public string loot_desc;
        public int loot_desc_lang_id;
        public string loot_icon;
    }
}
