/*
 * Holds a card's small-boss avatar vertical offset and its spell-charge and death sounds. The
 * readonly fields are set once in the constructor.
 */
using UnityEngine;

namespace battle
{
    public class CardConfig
    {
        public readonly int SmallBossAvatarOffsetV;             // 小Boss形象纵向偏移
        public readonly SoundEffect SeSpellCharge;              // 技能蓄力音效
        public readonly SoundEffect SeCardDie;                  // 卡牌死亡音效

        public CardConfig(int smallBossAvatarOffsetV, SoundEffect seSpellCharge, SoundEffect seCardDie)
        {
            SmallBossAvatarOffsetV = smallBossAvatarOffsetV;
            SeSpellCharge = seSpellCharge;
            SeCardDie = seCardDie;
        }
    }
}
