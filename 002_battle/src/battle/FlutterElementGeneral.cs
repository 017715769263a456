/*
 * Floating effect with no value or sound; it only plays the prefab given by its handler.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementGeneral : FlutterElement
    {
        public FlutterElementGeneral(Unit owner, GameObject effectPrefab) : base(owner, effectPrefab)
        {
        }

        protected override void OnStart()
        {
        }
    }
}
