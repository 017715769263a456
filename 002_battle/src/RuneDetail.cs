/*
 * Fills a rune detail view from either a client RuneData or a pb.common.RuneData, and both Refresh
 * overloads drive the same widgets in the same steps. Quality sets the name color and outline, and
 * a prefix other than RP_NONE shows the prefix block with its set count. Then the full name, slot
 * icon, main attribute, tooltip prefix and extra attribute rows are updated. The protobuf overload
 * first builds quality from the extra attributes and treats a null rune_prefix as RP_NONE.
 */
using UnityEngine;
using UnityEngine.UI;
using commdef;
using garravex;
using pb.common;

/// <summary>
/// 符文详情
/// </summary>
public class RuneDetail : MonoBehaviour
{
    public Text RuneName;

    public NormalRuneSlot NormalRuneSlot;
    public RuneAttr MainAttr;

    public GameObject PrefixContainer;
    public Text PrefixName;
    public Text PrefixValue;

    public TooltipRunePrefixSlot TooltipRunePrefixSlot;

    public RuneExtraAttr[] ExtraAttrList;

    public Tooltip RunePrefixTooltip;

    void Awake()
    {
        // Gives the prefix slot its tooltip before any Refresh sets its PrefixType.
        TooltipRunePrefixSlot.PrefixTooltip = RunePrefixTooltip;
    }

    public void Refresh(RuneData rune)
    {
        RuneName.color = common.Logic.GetRuneColor(rune.Quality);
        RuneName.GetComponent<Outline>().effectColor = common.Logic.GetRuneOutline(rune.Quality);

        if (RUNE_PREFIX.RP_NONE == rune.PrefixType)
        {
            PrefixContainer.SetActive(false);
        }
        else
        {
            PrefixContainer.SetActive(true);
            garravex.RunePrefix prefix = DbcManager.GetRunePrefix(rune.PrefixType);
            PrefixName.text = DbcManager.GetGlobalText(prefix.name_lang_id);
            // The UI text is a format string whose first placeholder receives the prefix's
            // set_count.
            PrefixValue.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_rune_set), prefix.set_count);
        }

        RuneName.text = common.Logic.GetRuneFullName(rune.Type, rune.Quality, rune.SlotId, rune.PrefixType, rune.Level);
        NormalRuneSlot.Refresh(rune.SlotId, rune.Type, rune.Quality, rune.Star, rune.Level);
        MainAttr.Refresh(rune.Quality, rune.MainAttr.Type, rune.MainAttr.Value);
        TooltipRunePrefixSlot.PrefixType = rune.PrefixType;
        // Rows map to attributes by index: with four rows and two attributes, rows 0 and 1 show
        // them and rows 2 and 3 are hidden. A null list hides every row, and attributes past the
        // row count are not shown.
        for (int i = 0; i < ExtraAttrList.Length; i++)
        {
            if (null != rune.ExtraAttrList && i < rune.ExtraAttrList.Count)
            {
                ExtraAttrList[i].Refresh(rune.ExtraAttrList[i].Type, rune.ExtraAttrList[i].Value);
                ExtraAttrList[i].gameObject.SetActive(true);
            }
            else
            {
                ExtraAttrList[i].gameObject.SetActive(false);
            }
        }
    }

	public void Refresh(pb.common.RuneData pbRuneData)
	{
		// Quality is built here from the rune's extra attributes rather than read directly.
		RUNE_QUALITY quality = ServerMessageHandler.BuildRuneQuality(pbRuneData.extra_attr);
		// A missing rune_prefix counts as no prefix, which keeps the prefix lookup below away from
		// null.
		RUNE_PREFIX prefixType = pbRuneData.rune_prefix == null ? RUNE_PREFIX.RP_NONE : pbRuneData.rune_prefix.prefix;
		
		RuneName.color = common.Logic.GetRuneColor(quality);
		RuneName.GetComponent<Outline>().effectColor = common.Logic.GetRuneOutline(quality);

		if (RUNE_PREFIX.RP_NONE == prefixType)
		{
			PrefixContainer.SetActive(false);
		}
		else
		{
			PrefixContainer.SetActive(true);
			// Only reached when rune_prefix is not null, since prefixType is RP_NONE
			// otherwise.
			garravex.RunePrefix prefix = DbcManager.GetRunePrefix(pbRuneData.rune_prefix.prefix);
			PrefixName.text = DbcManager.GetGlobalText(prefix.name_lang_id);
			PrefixValue.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_rune_set), prefix.set_count);
		}
		
		RuneName.text = common.Logic.GetRuneFullName(pbRuneData.type, quality, pbRuneData.position, prefixType, pbRuneData.level);
		NormalRuneSlot.Refresh(pbRuneData.position, pbRuneData.type, quality, pbRuneData.star, pbRuneData.level);
        MainAttr.Refresh(quality, pbRuneData.main_attr.attr_type, pbRuneData.main_attr.value);
		TooltipRunePrefixSlot.PrefixType = pbRuneData.rune_prefix == null ? RUNE_PREFIX.RP_NONE : pbRuneData.rune_prefix.prefix;
		for (int i = 0; i < ExtraAttrList.Length; i++)
		{
            if (null != pbRuneData.extra_attr && i < pbRuneData.extra_attr.Count)
			{
				ExtraAttrList[i].Refresh(pbRuneData.extra_attr[i].attr_type, pbRuneData.extra_attr[i].value);
				ExtraAttrList[i].gameObject.SetActive(true);
			}
			else
			{
				ExtraAttrList[i].gameObject.SetActive(false);
			}
		}
	}
}
