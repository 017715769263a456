/*
 * Draws the mana bottle for a card. Refresh chooses a single bottle or a bottle split into halves,
 * and loads sprites whose names end in the mana type's number. ManaUpdate sets every potion's fill
 * to mana divided by maxMana and shows the value as "mana/maxMana".
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaBottle : MonoBehaviour
{
    public Image Bottle;
    public Image Potion;
    public GameObject LeftBottleMask;
    public Image LeftBottle;
    public Image LeftPotion;
    public GameObject RightBottleMask;
    public Image RightBottle;
    public Image RightPotion;
    public Text Value;

    /// <summary>
    /// MANA_NONE as the second mana means a single bottle; any other value splits the bottle into
    /// a left half for the main mana and a right half for the second.
    /// </summary>
    public void Refresh(commdef.MANA mainMana, commdef.MANA secondaryMana)
    {
        if (commdef.MANA.MANA_NONE == secondaryMana)
        {
            Bottle.gameObject.SetActive(true);
            LeftBottleMask.SetActive(false);
            RightBottleMask.SetActive(false);
            // Sprite names end with the enum's integer value, so each mana type needs a bottle
            // sprite and a potion sprite with matching names under Prefab/Icon/Battle.
            Bottle.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_card_mana_bottle_" + (int)mainMana);
            Potion.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_card_mana_potion_" + (int)mainMana);
        }
        else
        {
            Bottle.gameObject.SetActive(false);
            LeftBottleMask.SetActive(true);
            RightBottleMask.SetActive(true);
            LeftBottle.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_card_mana_bottle_" + (int)mainMana);
            LeftPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_card_mana_potion_" + (int)mainMana);
            RightBottle.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_card_mana_bottle_" + (int)secondaryMana);
            RightPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_card_mana_potion_" + (int)secondaryMana);
        }
    }

    public void ManaUpdate(int mana, int maxMana)
    {
        // All three potion images get the same fill, whichever layout is showing. For example, 3
        // of 10 gives 0.3 and the text "3/10".
        Potion.fillAmount = RightPotion.fillAmount = LeftPotion.fillAmount = (float)mana / (float)maxMana;
        Value.text = string.Format("{0}/{1}", mana, maxMana);
    }
}
