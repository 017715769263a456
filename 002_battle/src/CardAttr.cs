/*
 * Fills one attribute row. The name comes from the attribute table, the value is formatted by
 * attribute type, and an optional extra bonus is shown beside it. A negative value always shows as
 * "-". AttrExtra may be left unassigned, so each branch checks it for null and shows it only when
 * extra is above zero; an extra of 0 hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌属性
/// 2015年4月17日
/// </summary>
public class CardAttr : MonoBehaviour
{
    public Text AttrName;
    public Text AttrValue;
    public Text AttrExtra;

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void Refresh(commdef.ATTR_TYPE type, int value, int extra = 0)
    {
        AttrName.text = DbcManager.GetAttrName(type);

        switch (type)
        {
            case commdef.ATTR_TYPE.CRIT_RATE_PERCENT:
                {
                    // Only crit rate changes color: values at or above 10000 take the first color,
                    // and anything lower takes the second.
                    AttrValue.color = value >= 10000L ? new Color(0.9254902f, 0.35686275f, 0.19607843f)
                        : new Color(0.8039216f, 0.9019608f, 0.9411765f);
                    AttrValue.text = value < 0 ? "-" : common.Logic.Percent(value, "0.#");

                    if (null != AttrExtra)
                    {
                        if (extra > 0)
                        {
                            AttrExtra.gameObject.SetActive(true);
                            AttrExtra.text = "+" + common.Logic.Percent(extra, "0.#");
                        }
                        else
                            AttrExtra.gameObject.SetActive(false);
                    }
                    break;
                }
            // These three use the same formatting as crit rate but leave the text color as it is.
            case commdef.ATTR_TYPE.CRIT_DAMAGE_PERCENT:
            case commdef.ATTR_TYPE.ACCURATE_PERCENT:
            case commdef.ATTR_TYPE.RESISTANCE_PERCENT:
                {
                    AttrValue.text = value < 0 ? "-" : common.Logic.Percent(value, "0.#");

                    if (null != AttrExtra)
                    {
                        if (extra > 0)
                        {
                            AttrExtra.gameObject.SetActive(true);
                            AttrExtra.text = "+" + common.Logic.Percent(extra, "0.#");
                        }
                        else
                            AttrExtra.gameObject.SetActive(false);
                    }

                    break;
                }
            case commdef.ATTR_TYPE.MAGIC_FIND_PERCENT:
                {
                    // Magic find is the only attribute whose main value gets a leading "+".
                    AttrValue.text = value < 0 ? "-" : "+" + common.Logic.Percent(value, "0.#");
                    if (null != AttrExtra)
                    {
                        if (extra > 0)
                        {
                            AttrExtra.gameObject.SetActive(true);
                            AttrExtra.text = "+" + common.Logic.Percent(extra, "0.#");
                        }
                        else
                            AttrExtra.gameObject.SetActive(false);
                    }
                    break;
                }
            default:
                {
                    // Other attributes show the raw integer. For example, value 250 with extra 30
                    // shows "250" and "+30", while value -1 shows "-".
                    AttrValue.text = value < 0 ? "-" : value.ToString();

                    if (null != AttrExtra)
                    {
                        if (extra > 0)
                        {
                            AttrExtra.gameObject.SetActive(true);
                            // Here the extra is joined as a plain integer, not as a percent.
                            AttrExtra.text = "+" + extra;
                        }
                        else
                            AttrExtra.gameObject.SetActive(false);
                    }
                    break;
                }
        }
    }
}
