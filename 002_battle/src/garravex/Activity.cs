/*
 * Plain serializable records that describe activities. A GameActivity refers to a GameSubactivity
 * by id. Each Info entry of that subactivity gives a type, a parameter, a duration and an opening
 * hour. GameActivityType holds display text and an icon. PayActivity lists gift tiers that can be
 * bought. The classes hold no logic, so any lookup or validation happens in the code that reads
 * them.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class GameActivity
    {
        public int id;
        public string name;
        public int name_lang_id;
        public MainActivityType main_activity_type;
        /// <summary>
        /// This id is matched against GameSubactivity.id, and nothing in these classes checks that
        /// such an entry exists.
        /// </summary>
        public int subactivity_id;
        public int duration_hours;
        public bool open_always;
    }

    [Serializable]
    public class GameSubactivity
    {
        [Serializable]
        public class Info
        {
            public commdef.GAME_ACTIVITY_TYPE type;
            public int param;
            public int duration_hours;
            public int open_clock;
        }

        public int id;
        public Info[] activity_info;
    }

    [Serializable]
    public class GameActivityType
    {
        public string name;
        public int name_lang_id;
        public string tip;
        public int tip_lang_id;
        public string icon;
    }

    [Serializable]
    public class PayActivity
    {
        [Serializable]
        public class Gift
        {
            public int number;
            public int gift_id;
            public int first_buy_gift_id;
            public commdef.RUNE_TYPE gift_rune_type;
            public int product_id;
        }

        public int id;
        public bool normal_state;
        public bool submit_state;
        public string name;
        public int name_lang_id;
        public PayActivityType type;
        public int buy_limit_count;
        public Gift[] gift;
    }
}
