/*
 * Unity UI components that display rune data: several kinds of attribute row, a rune-set list cell
 * and a rune icon. Each one is filled by a Refresh-style call from its owner, which reads names
 * and level values through DbcManager and colors through Logic. The attribute rows share one
 * formatting rule. A fixed group of attribute types is shown as a raw integer, and every other
 * type goes through Logic.Percent; both get a leading plus sign.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using commdef;
using garravex;
using pb;
using static Data;
using System.Text;
using common;

public class RuneAttr : MonoBehaviour
{
    public Text AttrName;

    public Text AttrValue;
    
    /// <summary>
    /// Colors both labels' outlines by rune quality, then fills in the name and value. Both Text
    /// objects need an Outline component, or setting effectColor throws. A NONE type is logged as
    /// an error but not rejected, so the labels are still written.
    /// </summary>
    public void Refresh(commdef.RUNE_QUALITY quality, commdef.ATTR_TYPE type, int value)
    {
        if (type == ATTR_TYPE.NONE)
        {
            UnityEngine.Debugger.LogError("属性类型为NONE");
        }

        Outline nameOutline = AttrName.GetComponent<Outline>();
        Color outlineColor = Logic.GetRuneOutline(quality);
        AttrValue.GetComponent<Outline>().effectColor = outlineColor;
        nameOutline.effectColor = outlineColor;
        AttrName.text = DbcManager.GetAttrName(type);
        // Fixed types show the stored integer as it is, so value 120 becomes "+120". Every other
        // type shows "+" followed by Logic.Percent(value).
        switch (type)
        {
            case ATTR_TYPE.ATTACK_FIXED:
            case ATTR_TYPE.DEFENSE_FIXED:
            case ATTR_TYPE.HP_FIXED:
            case ATTR_TYPE.SPEED_FIXED:
            case ATTR_TYPE.IMMUNE_TURN:
                AttrValue.text = "+" + value;
                break;
            default:
                AttrValue.text = "+" + Logic.Percent(value);
                break;
        }
    }
}

public class RuneAttrUp : MonoBehaviour
{
    public Text AttrName;

    public Text AttrValue;

    public Text NextValueNormal;

    public Text NextValueRed;
    
    /// <summary>
    /// Shows the main attribute's current value and a preview for the next level. The preview is
    /// looked up only while Level is below config.rune_max_level. At or above the cap, up stays 0
    /// and both preview labels are hidden.
    /// </summary>
    public void Refresh(RuneData rune)
    {
        Outline nameOutline = AttrName.GetComponent<Outline>();
        Color outlineColor = Logic.GetRuneOutline(rune.Quality);
        AttrValue.GetComponent<Outline>().effectColor = outlineColor;
        nameOutline.effectColor = outlineColor;
        AttrName.text = DbcManager.GetAttrName(rune.MainAttr.Type);
        garravex.Config config = DbcManager.GetConfig();
        int up = rune.Level < config.rune_max_level ? DbcManager.GetRuneLevelUpAttr(rune.Star, rune.MainAttr.Type, rune.Level + 1) : 0;
        switch (rune.MainAttr.Type)
        {
            case ATTR_TYPE.ATTACK_FIXED:
            case ATTR_TYPE.DEFENSE_FIXED:
            case ATTR_TYPE.HP_FIXED:
            case ATTR_TYPE.SPEED_FIXED:
            case ATTR_TYPE.IMMUNE_TURN:
                AttrValue.text = "+" + rune.MainAttr.Value;
                // The red check must come before the Level < max check, because one level below
                // the cap satisfies both. With rune_max_level 15, level 14 shows the red label,
                // level 9 shows the normal label, and level 15 hides both.
                if (rune.Level == config.rune_max_level - 1)
                {
                    NextValueNormal.gameObject.SetActive(false);
                    NextValueRed.gameObject.SetActive(true);
                    NextValueRed.text = "+" + up;
                }
                else if (rune.Level < config.rune_max_level)
                {
                    NextValueNormal.gameObject.SetActive(true);
                    NextValueRed.gameObject.SetActive(false);
                    NextValueNormal.text = "+" + up;
                }
                else
                {
                    NextValueNormal.gameObject.SetActive(false);
                    NextValueRed.gameObject.SetActive(false);
                }

                break;
            default:
                // Same three-way preview as the fixed branch, except both the current and next
                // values go through Logic.Percent.
                AttrValue.text = "+" + Logic.Percent(rune.MainAttr.Value);
                if (rune.Level == config.rune_max_level - 1)
                {
                    NextValueNormal.gameObject.SetActive(false);
                    NextValueRed.gameObject.SetActive(true);
                    NextValueRed.text = "+" + Logic.Percent(up);
                }
                else if (rune.Level < config.rune_max_level)
                {
                    NextValueNormal.gameObject.SetActive(true);
                    NextValueRed.gameObject.SetActive(false);
                    NextValueNormal.text = "+" + Logic.Percent(up);
                }
                else
                {
                    NextValueNormal.gameObject.SetActive(false);
                    NextValueRed.gameObject.SetActive(false);
                }

                break;
        }
    }
}

public class RuneExtraAttr : MonoBehaviour
{
    public Text AttrName;

    public Text AttrValue;
    
    /// <summary>
    /// Same value formatting as RuneAttr.Refresh, but the outline colors are left untouched.
    /// </summary>
    public void Refresh(commdef.ATTR_TYPE type, int value)
    {
        if (type == ATTR_TYPE.NONE)
        {
            UnityEngine.Debugger.LogError("属性类型为NONE");
        }

        AttrName.text = DbcManager.GetAttrName(type);
        switch (type)
        {
            case ATTR_TYPE.ATTACK_FIXED:
            case ATTR_TYPE.DEFENSE_FIXED:
            case ATTR_TYPE.HP_FIXED:
            case ATTR_TYPE.SPEED_FIXED:
            case ATTR_TYPE.IMMUNE_TURN:
                AttrValue.text = "+" + value;
                break;
            default:
                AttrValue.text = "+" + Logic.Percent(value);
                break;
        }
    }
}

public class RuneExtraAttrWithAnim : MonoBehaviour
{
    public Animator AnimatorCtrl;
    
    public Text AttrName;

    public Text AttrValue;

    public Text AnimAttrName;

    public Text AnimAttrValue;
    
    /// <summary>
    /// Writes the same name and value strings into the static labels and their animated copies.
    /// With playAnim set, the clip restarts on layer 0 from normalized time 0, even if it is
    /// already playing.
    /// </summary>
    public void Refresh(commdef.ATTR_TYPE type, int value, bool playAnim = false)
    {
        if (type == ATTR_TYPE.NONE)
        {
            UnityEngine.Debugger.LogError("属性类型为NONE");
        }

        string text = DbcManager.GetAttrName(type);
        AttrName.text = text;
        AnimAttrName.text = text;
        switch (type)
        {
            case ATTR_TYPE.ATTACK_FIXED:
            case ATTR_TYPE.DEFENSE_FIXED:
            case ATTR_TYPE.HP_FIXED:
            case ATTR_TYPE.SPEED_FIXED:
            case ATTR_TYPE.IMMUNE_TURN:
                text = "+" + value;
                AttrValue.text = text;
                AnimAttrValue.text = text;
                break;
            default:
                text = "+" + Logic.Percent(value);
                AttrValue.text = text;
                AnimAttrValue.text = text;
                break;
        }

        if (playAnim)
        {
            AnimatorCtrl.Play("rune_extra_attr_show", 0, 0);
        }
    }
}

public class RuneSetSlot : ScrollCell
{
    public Image SetIcon;

    public Text SetName;

    public Text RuneCount;

    public GameObject NewMark;

    public UIToggle SlotToggle;
    
    private RUNE_TYPE mRuneType;

    public RUNE_TYPE RuneType
    {
        get { return mRuneType; }
    }

    /// <summary>
    /// Stores this cell on the toggle so toggle handlers can get back to the slot. The icon name
    /// comes from the enum's integer value, so a type valued 3 loads rune_icon_3. name_lang_id is
    /// read from the GetRune result without a null check.
    /// </summary>
    public void Refresh(RUNE_TYPE type)
    {
        mRuneType = type;
        SlotToggle.data = this;
        SetIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)type);
        garravex.Rune dbcData = DbcManager.GetRune(type);
        SetName.text = DbcManager.GetGlobalText(dbcData.name_lang_id);
    }

    /// <summary>
    /// Hides the count label's parent, so the whole badge disappears for zero or negative counts.
    /// </summary>
    public void SetCount(int count)
    {
        if (count > 0)
        {
            RuneCount.text = count.ToString();
            RuneCount.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            RuneCount.transform.parent.gameObject.SetActive(false);
        }
    }

    public void SetNew(bool isNew)
    {
        NewMark.SetActive(isNew);
    }
}

public class RuneStone : MonoBehaviour
{
    public Image RuneIcon;
    
    private commdef.RUNE_SLOT mSlotId;

    public commdef.RUNE_SLOT SlotId
    {
        get { return this.mSlotId; }
    }

    /// <summary>
    /// Records the slot for SlotId, then draws the icon. Calling Refresh alone changes the picture
    /// and tint but leaves the stored slot as it was.
    /// </summary>
    public void Set(commdef.RUNE_SLOT slotId, commdef.RUNE_TYPE type, commdef.RUNE_QUALITY quality)
    {
        this.mSlotId = slotId;
        Refresh(type, quality);
    }

    public void Refresh(commdef.RUNE_TYPE type, commdef.RUNE_QUALITY quality)
    {
        RuneIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)type);
        RuneIcon.color = Logic.GetRuneColor(quality);
    }
}
