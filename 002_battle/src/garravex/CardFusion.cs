/*
 * Serializable record pairing a target card template id with an array of material card template
 * ids.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class CardFusion
    {
        public int target_card_template_id;
        public int[] material_card_template_id;

    }
}
