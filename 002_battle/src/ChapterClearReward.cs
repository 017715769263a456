/*
 * Fills a chapter-clear reward panel from a Chapter record. Set loads the background and the
 * "gained after clearing" line, then shows one of three containers: rune, card, or other. If the
 * chapter names a rune, the rune container is used. Otherwise the first item of the chapter's gift
 * package decides the container. Card rewards go through SetCard, which is the only path that
 * activates CardContainer.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using System.Collections.Generic;

//章节通关奖励
public class ChapterClearReward : MonoBehaviour {

	public Image Background;

	public GameObject CardContainer;
	public CardStar CardStar;
	public Image CardSchoolIcon;
	public Text CardName;

	public GameObject RuneContainer;
	public RuneStar RuneStar;
	public Text RuneQuality;
	public Text RuneName;
	public Text RuneSetEffectDesc;

	public GameObject OtherContainer;
	public Text OtherName;

	public GameObject InstructionContainer;
	public Text Instruction;

	/// <summary>
	/// Set can be called again on the same panel. Each reward branch sets all three containers'
	/// active states itself, except when the gift package is empty or its first item type is
	/// unhandled.
	/// </summary>
	public void Set(Chapter dbcChapter)
	{
		//背景设定
		Background.sprite = common.Logic.LoadSprite("Prefab/Image",dbcChapter.clear_reward_image);
		Background.SetNativeSize();

		//附加文本设定
		Instruction.text = string.Format(DbcManager.GetUIText(UIText.text_gain_after_chapter_xxx_clear), DbcManager.GetGlobalText(dbcChapter.name_lang_id));

		// A rune type of RUNE_NONE means the reward is the gift package; any other rune type takes
		// the rune branch at the bottom.
		if (dbcChapter.clear_reward_rune.type == commdef.RUNE_TYPE.RUNE_NONE)//奖励礼包
		{
			GiftPackage giftPackage = DbcManager.GetGiftPackage(dbcChapter.clear_reward_gift_id);
			List<GiftPackage.ItemInfo> itemInfos = common.Logic.GetPackageItem(giftPackage);
			// Only the first package item is displayed. With an empty package the containers keep
			// whatever state they already had.
			if (itemInfos.Count>0)
			{
				GiftPackage.ItemInfo itemInfo = itemInfos[0];
				switch (itemInfo.item_type)
				{
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE:
					CardContainer.SetActive(false);
					RuneContainer.SetActive(false);
					OtherContainer.SetActive(true);
					{
						GameResource dbcResource = DbcManager.GetGameResource(itemInfo.resource_type);
						// Resources read as a gain, e.g. a count of 500 gives the resource name
						// followed by " +500".
						OtherName.text = DbcManager.GetGlobalText(dbcResource.name_lang_id)+" +"+itemInfo.count;
					}
					break;
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC:
					CardContainer.SetActive(false);
					RuneContainer.SetActive(false);
					OtherContainer.SetActive(true);
					{
						MiscItem dbcMiscItem = DbcManager.GetMiscItem(itemInfo.misc_item_id);
						switch (dbcMiscItem.type)
						{
						case commdef.MISC_ITEM_TYPE.MSI_DOUBLE_EXP:
						{
							string str;
							// Whole days are shown when the hours divide by 24, otherwise hours.
							// For example, 48 hours becomes the day format with 2, and 36 hours
							// stays as 36 in the hour format.
							if (dbcMiscItem.double_exp_hour%24 ==0)
							{
								str = string.Format(DbcManager.GetUIText(UIText.time_some_day), dbcMiscItem.double_exp_hour/24);
							}
							else
							{
								str = string.Format(DbcManager.GetUIText(UIText.time_some_hour), dbcMiscItem.double_exp_hour);
							}
							OtherName.text = DbcManager.GetGlobalText(dbcMiscItem.name_lang_id)+" "+str+" x"+itemInfo.count;
						}
							break;
						default:
							OtherName.text = DbcManager.GetGlobalText(dbcMiscItem.name_lang_id)+" x"+itemInfo.count;
							break;
						}
					}
					break;
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL:
					CardContainer.SetActive(false);
					RuneContainer.SetActive(false);
					OtherContainer.SetActive(true);
					{
						Summon dbcScroll = DbcManager.GetSummon(itemInfo.scroll_type);
						string nameStr = DbcManager.GetGlobalText(dbcScroll.name_lang_id);
						OtherName.text = nameStr+" x"+itemInfo.count;
					}
					break;
				// All three rainbow cases use the same template id from Config and differ only in
				// the star count passed, 2, 3 or 4. Each is shown awakened.
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2:
				{
					Config dbcConfig = DbcManager.GetConfig();
					SetCard(dbcConfig.rainbow_card_template_id, 2, true,itemInfo.count);
				}
					break;
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3:
				{
					Config dbcConfig = DbcManager.GetConfig();
					SetCard(dbcConfig.rainbow_card_template_id, 3, true,itemInfo.count);
				}
					break;
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4:
				{
					Config dbcConfig = DbcManager.GetConfig();
					SetCard(dbcConfig.rainbow_card_template_id, 4, true,itemInfo.count);
				}
					break;
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON:
				{
					Config dbcConfig = DbcManager.GetConfig();
					// The demon card is shown awakened with a star count of 0.
					SetCard(dbcConfig.demon_card_template_id, 0, true,itemInfo.count);
				}
					break;
				case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD:
				{
					Card dbcCard = DbcManager.GetCard(itemInfo.card_template_id);
					// A regular card uses its own born_star and is shown not awakened. The item
					// count is passed but does not appear in the card display.
					SetCard(itemInfo.card_template_id, dbcCard.born_star, false,itemInfo.count);
				}
					break;
				default:
					// The containers are left unchanged here, so the panel can still show a
					// previous reward.
					Debugger.LogError("礼包物品类型未处理："+itemInfo.item_type);
					break;
				}
			}
		}
		else
		{
			CardContainer.SetActive(false);
			RuneContainer.SetActive(true);
			OtherContainer.SetActive(false);
			RuneStar.Refresh(dbcChapter.clear_reward_rune.star);
			RuneQuality.color = common.Logic.GetRuneColor(dbcChapter.clear_reward_rune.quality);
			// The rune quality sets both the text colour and the colour of the Outline component.
			// That component must exist on the RuneQuality object.
			RuneQuality.GetComponent<Outline>().effectColor = common.Logic.GetRuneOutline(dbcChapter.clear_reward_rune.quality);
			Rune dbcRune = DbcManager.GetRune(dbcChapter.clear_reward_rune.type);
			RuneQuality.text =  DbcManager.GetRuneQualityName(dbcChapter.clear_reward_rune.quality);
			RuneName.text = " "+DbcManager.GetGlobalText(dbcRune.long_name_lang_id);
			RuneSetEffectDesc.text = common.Logic.GetRuneDesc(dbcChapter.clear_reward_rune.type);
		}

	}

	/// <summary>
	/// The count parameter is accepted but does not appear anywhere in the displayed card.
	/// </summary>
	private void SetCard(int templateId,int star,bool awakened,int count)
	{
		CardContainer.SetActive(true);
		RuneContainer.SetActive(false);
		OtherContainer.SetActive(false);
		Card dbcCard = DbcManager.GetCard(templateId);
		CardStar.Refresh(star,awakened);
		// The icon name is built from the numeric school value, e.g. school 3 loads
		// "card_school_icon_3".
		CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common","card_school_icon_"+(int)dbcCard.school);
		string nameStr = DbcManager.GetGlobalText(dbcCard.name_lang_id);
		CardName.text = nameStr;
	}

}
