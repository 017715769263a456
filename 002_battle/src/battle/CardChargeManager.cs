/*
 * Shows the caster's charge bar for as long as its SpellCharge component reports. OnStart
 * activates the charge layer and instantiates the bar, OnFrame ends once that duration has
 * elapsed, and OnEnd destroys the bar and hides the layer again.
 */
using UnityEngine;

namespace battle
{
    public class CardChargeManager : SpellProcess
    {
        private GameObject mSpellCharge;

        /// <summary>
        /// Absolute Time.time at which the charge finishes. For example, if started at 10.0 with a
        /// duration of 1.5, it ends on the first frame at or after 11.5.
        /// </summary>
        private float mEndTime;

        public CardChargeManager(Unit caster) : base(caster)
        {

        }

        protected override void OnStart()
        {
            mSpellCharge = BuildSpellCharge();
            SpellCharge spellCharge = mSpellCharge.GetComponent<SpellCharge>();
            float duration = spellCharge.Play(mCaster);

            mEndTime = Time.time + duration;
        }

        /// <summary>
        /// 创建蓄力进度条
        /// </summary>
        private GameObject BuildSpellCharge()
        {
            mCaster.Battle.BattleUI.SpellChargeLayer.gameObject.SetActive(true);

            var prefab = ResourceManager.Load("Prefab/Battle/Main", "SpellCharge") as Object;
            GameObject spellCharge = Object.Instantiate(prefab) as GameObject;
            RectTransform rectSpellCharge = spellCharge.transform as RectTransform;
            rectSpellCharge.SetParent(mCaster.Battle.BattleUI.SpellChargeLayer);
            rectSpellCharge.localScale = Vector3.one;
            // Zero offsets make the rect coincide with its anchors inside the charge layer.
            rectSpellCharge.offsetMin = rectSpellCharge.offsetMax = Vector2.zero;

            return spellCharge;
        }

        protected override void OnEnd()
        {
            Object.Destroy(mSpellCharge);
            mSpellCharge = null;

            mCaster.Battle.BattleUI.SpellChargeLayer.gameObject.SetActive(false);
        }

        protected override void OnFrame()
        {
            if (Time.time >= mEndTime)
                End();
        }
    }
}
