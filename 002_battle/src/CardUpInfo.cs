/// <summary>
/// Groups a card id with two attribute sets and two spell-level arrays, labelled before and after
/// an upgrade.
/// </summary>
public class CardUpInfo
{
    public class CardUpAttr
    {
        public int Star;
        public int Exp;
        public int Level;
        public int Hp;
        public int Attack;
        public int Defense;
    }

    public int CardId;
    public CardUpAttr BeforeAttr;
    public CardUpAttr AfterAttr;
    public int[] BeforeSpellLevel;
    public int[] AfterSpellLevel;
}
