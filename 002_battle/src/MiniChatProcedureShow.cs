/*
 * Shows the oldest queued mini-chat message and then decides what the popup does next. OnStart
 * removes the head of the manager's MiniMessageList, fills the title, content and tip widgets
 * according to the message type, and starts the "mini_chat_show" clip while recording when it will
 * finish. OnUpdate waits for that time, then switches the manager back to its ShowProcedure if
 * more messages are queued and the chat panel is closed, otherwise to its HideProcedure. The
 * manager's message list and widgets are the only state shared with other procedures.
 */
using UnityEngine;

public class MiniChatProcedureShow : MiniChatProcedure
{
	/// <summary>
	/// Absolute Time.time at which the show clip ends; written in OnStart and polled in OnUpdate.
	/// </summary>
	private float mEndTime = 0f;

	public MiniChatProcedureShow(MiniChat manager) : base(manager)
	{
	}

	protected override void OnStart()
	{
		// The list must not be empty here, because reading index 0 of an empty list throws.
		// Removing the message before rendering it means each queued message is shown at most
		// once, oldest first.
		ChatMessage chatMsg = mManager.MiniMessageList[0];
		mManager.MiniMessageList.RemoveAt(0);

		RefreshChat(chatMsg);

		// The end time is the current time plus the clip length. For example, Time.time 10.0 and a
		// 1.5 second clip give 11.5.
		mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.Animator, "mini_chat_show");
		// Playing layer 0 from normalized time 0 restarts the clip from its first frame, even when
		// one show procedure directly follows another.
		this.mManager.Animator.Play("mini_chat_show", 0, 0.0f);
	}


	protected override void OnEnd()
	{
	}

	protected override void OnUpdate()
	{
		// The procedure is timed against the recorded end time rather than by querying the
		// animator's state.
		if (Time.time >= mEndTime)
		{
			// The next message is shown only while messages remain and the full chat panel is not
			// open. Otherwise control passes to HideProcedure, and any messages left in the list
			// stay there.
			if (mManager.MiniMessageList.Count > 0 && GameUI.IsOpened(garravex.PanelId.chat) == false)
				mManager.SwitchProcedure(mManager.ShowProcedure);
			else
				mManager.SwitchProcedure(mManager.HideProcedure);
		}
	}


	/// <summary>
	/// Writes one message into the shared widgets. The layout is Title, then Content1, then an
	/// optional tip (name plus icon), then Content2.
	/// </summary>
	private void RefreshChat(ChatMessage chatMsg)
	{
		// The optional widgets are hidden first so that nothing from the previous message lingers,
		// and each case re-enables only what it uses. A type with no case below leaves Title and
		// Content1 with their previous text.
		mManager.TipLayoutElement.gameObject.SetActive(false);
		mManager.Content2.gameObject.SetActive(false);
		mManager.CardSchoolIcon.gameObject.SetActive(false);
		mManager.RuneIcon.gameObject.SetActive(false);

		switch (chatMsg.Type)
		{
			// System notices share one gold tone and a bracketed localized "notice" title. Their
			// body text comes from GetChatNotice.
			case ChatMessageType.enter_general_channel:
			case ChatMessageType.enter_guild_channel:
			case ChatMessageType.chat_server_disconnected:
			case ChatMessageType.guild_battle_start:
			case ChatMessageType.guild_battle_victory:
			case ChatMessageType.guild_battle_defeated:
			case ChatMessageType.guild_duel_start:
			case ChatMessageType.guild_duel_win:
			case ChatMessageType.guild_duel_lose:
			case ChatMessageType.guild_duel_draw:
				mManager.Title.text = UIUtility.EncodeColor(218, 172, 61, string.Format("[{0}]", DbcManager.GetUIText(garravex.UIText.text_notice)));
				mManager.Content1.text = UIUtility.EncodeColor(218, 172, 61, common.Logic.GetChatNotice(chatMsg));
				break;
			// A failed connection uses the same layout as the other notices but in a red tone.
			case ChatMessageType.chat_server_connect_failed:
				mManager.Title.text = UIUtility.EncodeColor(216, 78, 78, string.Format("[{0}]", DbcManager.GetUIText(garravex.UIText.text_notice)));
				mManager.Content1.text = UIUtility.EncodeColor(216, 78, 78, common.Logic.GetChatNotice(chatMsg));
				break;
			// Player text is shown under the bracketed user name and passed through FilterText
			// with the configured filter list before display.
			case ChatMessageType.general_text:
				mManager.Title.text = UIUtility.EncodeColor(206, 255, 252, string.Format("[{0}]", chatMsg.UserName));
                mManager.Content1.text = UIUtility.EncodeColor(206, 255, 252, common.Logic.FilterText(chatMsg.Text, DbcManager.FilterText));
				break;
			case ChatMessageType.guild_text:
				// A guild message replayed from history is greyed and gets a "(...)" suffix. The
				// suffix comes from GetTimeAgo(now, TimeUtc) and is encoded by EncodeColorNSize
				// with the extra argument 22.
				if (chatMsg.IsHistory)
				{
					mManager.Title.text = UIUtility.EncodeColor(141, 155, 172, string.Format("[{0}]", chatMsg.UserName));
                    mManager.Content1.text = UIUtility.EncodeColor(141, 155, 172, common.Logic.FilterText(chatMsg.Text, DbcManager.FilterText)) + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), chatMsg.TimeUtc)));
				}
				else
				{
					// A live guild message uses green and has no time suffix.
					mManager.Title.text = UIUtility.EncodeColor(125, 215, 120, string.Format("[{0}]", chatMsg.UserName));
                    mManager.Content1.text = UIUtility.EncodeColor(125, 215, 120, common.Logic.FilterText(chatMsg.Text, DbcManager.FilterText));
				}					
				break;
			// Announcement layout: the template text is wrapped around the tip widget, with
			// Content1 before the tip and Content2 after it.
			case ChatMessageType.summon_born_star_5:
				mManager.Content2.gameObject.SetActive(true);
				mManager.TipLayoutElement.gameObject.SetActive(true);

				// Announcements show the user name without brackets, unlike text messages.
				mManager.Title.text = UIUtility.EncodeColor(201, 111, 56, chatMsg.UserName);

				string text = DbcManager.GetUIText(garravex.UIText.chat_notice_card_summon);
				// The template is cut at its first "{0}" into text before and after the item tip,
				// and the tip sits between Content1 and Content2. Empty pieces are kept, so a
				// template that starts or ends with "{0}" still gives two elements.
				string[] text1_text2 = text.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
				// Reading index 1 below requires the template to contain "{0}", because without it
				// Split returns a single element.
				mManager.Content1.text = UIUtility.EncodeColor(201, 111, 56, text1_text2[0]);

				// History entries get the same time-ago suffix after the second half of the
				// template.
				if (chatMsg.IsHistory)
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text1_text2[1]) + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), chatMsg.TimeUtc)));
				else 
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text1_text2[1]);

				garravex.Card summonCard = DbcManager.GetCard(chatMsg.Card.TemplateId);
				int bornStar;
				string starIcon;
				// An awakened card counts one star above its template's born_star and uses a
				// different star colour. For example, born_star 5 awakened is shown as "★x6".
				if (chatMsg.Card.Awakened)
				{
					bornStar = summonCard.born_star + 1;
					starIcon = UIUtility.EncodeColor(229, 108, 223, "★");
				}
				else
				{
					bornStar = summonCard.born_star;
					starIcon = UIUtility.EncodeColor(229, 222, 134, "★");
				}
				// The tip reads as the localized card name, a coloured star, then "x" and the star
				// count.
				mManager.TipName.text = UIUtility.EncodeColor(206, 255, 252, DbcManager.GetGlobalText(summonCard.name_lang_id) + starIcon + "x" + bornStar);
				// The tip is sized to its text plus padding. The padding is 20 here, 50 in the
				// rune and tower cases, and 60 in the cases that show the card school icon.
				mManager.TipLayoutElement.preferredWidth = mManager.TipName.preferredWidth + 20;

				break;
			case ChatMessageType.card_star_max:
				mManager.Content2.gameObject.SetActive(true);
				mManager.TipLayoutElement.gameObject.SetActive(true);

				mManager.Title.text = UIUtility.EncodeColor(201, 111, 56, chatMsg.UserName);

				string text3 = DbcManager.GetUIText(garravex.UIText.chat_notice_card_evolve);
				string[] text4_text5 = text3.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
				mManager.Content1.text = UIUtility.EncodeColor(201, 111, 56, text4_text5[0]);

				if (chatMsg.IsHistory)
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text4_text5[1]) + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), chatMsg.TimeUtc)));
				else 
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text4_text5[1]);

				garravex.Card evolveCard = DbcManager.GetCard(chatMsg.Card.TemplateId);
				string evolveStarIcon = chatMsg.Card.Awakened ? UIUtility.EncodeColor(229, 108, 223, "★") : UIUtility.EncodeColor(229, 222, 134, "★");
				// A card that reached maximum stars is always shown as "x6", independent of the
				// template's born_star. Only the star colour depends on awakening.
				mManager.TipName.text = UIUtility.EncodeColor(206, 255, 252, DbcManager.GetGlobalText(evolveCard.name_lang_id) + evolveStarIcon + "x6");
				mManager.TipLayoutElement.preferredWidth = mManager.TipName.preferredWidth + 20;

				break;
			case ChatMessageType.rune_level_max:
				mManager.Content2.gameObject.SetActive(true);
				mManager.TipLayoutElement.gameObject.SetActive(true);
				mManager.RuneIcon.gameObject.SetActive(true);

				mManager.Title.text = UIUtility.EncodeColor(201, 111, 56, chatMsg.UserName);

				string text5 = DbcManager.GetUIText(garravex.UIText.chat_notice_rune_max_level);
				string[] text6_text7 = text5.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
				mManager.Content1.text = UIUtility.EncodeColor(201, 111, 56, text6_text7[0]);

				if (chatMsg.IsHistory)
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text6_text7[1]) + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), chatMsg.TimeUtc)));
				else 
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text6_text7[1]);

				// The rune's quality colour tints both the icon and the tip name.
				mManager.RuneIcon.color = common.Logic.GetRuneColor(chatMsg.Rune.Quality);
				// The sprite name is built from the rune type's integer value, so type 3 loads
				// "rune_icon_3".
				mManager.RuneIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + ((int)chatMsg.Rune.Type));
                garravex.Rune r = DbcManager.GetRune(chatMsg.Rune.Type);
				mManager.TipName.text = UIUtility.EncodeColor(common.Logic.GetRuneColor(chatMsg.Rune.Quality), DbcManager.GetGlobalText(r.name_lang_id));
				mManager.TipLayoutElement.preferredWidth = mManager.TipName.preferredWidth + 50;
				
				break;
			case ChatMessageType.tower_100_normal_clear:
			case ChatMessageType.tower_100_hard_clear:
				mManager.Content2.gameObject.SetActive(true);
				mManager.TipLayoutElement.gameObject.SetActive(true);

				mManager.Title.text = UIUtility.EncodeColor(201, 111, 56, chatMsg.UserName);

				string text7 = DbcManager.GetUIText(garravex.UIText.chat_tower_100_clear);
				string[] text8_text9 = text7.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
				mManager.Content1.text = UIUtility.EncodeColor(201, 111, 56, text8_text9[0]);

				if (chatMsg.IsHistory)
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text8_text9[1]) + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), chatMsg.TimeUtc)));
				else 
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text8_text9[1]);


				// Both tower message types share this case, and the difficulty shown is derived
				// from which of the two arrived.
				commdef.TOWER_DIFFICULTY difficulty = chatMsg.Type == ChatMessageType.tower_100_normal_clear ? commdef.TOWER_DIFFICULTY.TD_NORMAL : commdef.TOWER_DIFFICULTY.TD_HARD;

				// Unlike the other tips, this tip text is not colour-encoded.
				mManager.TipName.text = DbcManager.GetUIText(garravex.UIText.text_tower) + " " + common.Logic.GetTowerDifficultyName(difficulty);

				mManager.TipLayoutElement.preferredWidth = mManager.TipName.preferredWidth + 50;

				break;
			case ChatMessageType.gain_secret_ticket:
				mManager.Content2.gameObject.SetActive(true);
				mManager.TipLayoutElement.gameObject.SetActive(true);
				mManager.CardSchoolIcon.gameObject.SetActive(true);

				mManager.Title.text = UIUtility.EncodeColor(201, 111, 56, chatMsg.UserName);

				string text9 = DbcManager.GetUIText(garravex.UIText.chat_notice_secret_ticket_gain);
				string[] text10_text11 = text9.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
				mManager.Content1.text = UIUtility.EncodeColor(201, 111, 56, text10_text11[0]);

				if (chatMsg.IsHistory)
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text10_text11[1]) + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), chatMsg.TimeUtc)));
				else 
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text10_text11[1]);


				garravex.Card card3 = DbcManager.GetCard(chatMsg.Card.TemplateId);

				// The school icon sprite is chosen by the integer value of the card template's
				// school.
				mManager.CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + ((int)card3.school));
				mManager.TipName.text = UIUtility.EncodeColor(206, 255, 252, DbcManager.GetGlobalText(card3.name_lang_id));

				mManager.TipLayoutElement.preferredWidth = mManager.TipName.preferredWidth + 60;

				break;
			// Uses the same layout as gain_secret_ticket but a different text template.
			case ChatMessageType.open_secret:
				mManager.Content2.gameObject.SetActive(true);
				mManager.TipLayoutElement.gameObject.SetActive(true);
				mManager.CardSchoolIcon.gameObject.SetActive(true);

				mManager.Title.text = UIUtility.EncodeColor(201, 111, 56, chatMsg.UserName);

				string text10 = DbcManager.GetUIText(garravex.UIText.chat_notice_secret_open);
				string[] text11_text12 = text10.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
				mManager.Content1.text = UIUtility.EncodeColor(201, 111, 56, text11_text12[0]);

				if (chatMsg.IsHistory)
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text11_text12[1]) + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), chatMsg.TimeUtc)));
				else 
					mManager.Content2.text = UIUtility.EncodeColor(201, 111, 56, text11_text12[1]);

				garravex.Card card4 = DbcManager.GetCard(chatMsg.Card.TemplateId);

				mManager.CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + ((int)card4.school));
				mManager.TipName.text = UIUtility.EncodeColor(206, 255, 252, DbcManager.GetGlobalText(card4.name_lang_id));

				mManager.TipLayoutElement.preferredWidth = mManager.TipName.preferredWidth + 60;

				break;
		}
	}
}
