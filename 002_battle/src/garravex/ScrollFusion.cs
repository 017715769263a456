/*
 * Serializable record naming a target scroll type, its material scroll type, and the material and
 * gold costs.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace garravex
{
    [Serializable]
    public class ScrollFusion
    {
        public commdef.SCROLL_TYPE target_scroll;
        public commdef.SCROLL_TYPE material_scroll;
        public int material_cost;
        public int gold_cost;
    }
}
