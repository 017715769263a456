/*
 * Fills one help row for a buff type. The icon is the sprite named buff_icon_ plus the numeric
 * type, and the name and description come from the data tables. The row is then sized to fit the
 * description.
 */
using UnityEngine;
using UnityEngine.UI;
using commdef;
using garravex;

public class BuffHelpBar : MonoBehaviour
{
    public LayoutElement LayoutElement;
    public Image Icon;
    public Text Name;
    public Text Description;

    public void Refresh(BUFF_TYPE type)
    {
        Icon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "buff_icon_" + (int)type);
        Buff dbcBuff = DbcManager.GetBuff(type);
        Name.text = DbcManager.GetGlobalText(dbcBuff.name_lang_id);
        string description = DbcManager.GetGlobalText(dbcBuff.desc_lang_id);
        switch (type)
        {
            // DEBUFF_BOMB inserts the raw value into the description. Other types insert it as a
            // percent via common.Logic.Percent, and only when it is non-zero.
            case BUFF_TYPE.DEBUFF_BOMB: description = string.Format(description, dbcBuff.value); break;
            default:
                {
                    if (dbcBuff.value != 0)
                        description = string.Format(description, common.Logic.Percent(dbcBuff.value));
                }
                break;
        }
        Description.text = description;
        // The row's preferred height is the description's height plus a fixed 32.
        LayoutElement.preferredHeight = Description.preferredHeight + 32;
    }
}
