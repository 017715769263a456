/*
 * Plain data for chat: a ChatMessage records type, channel, sender, UTC time, text and an optional
 * card, rune or guild-duel names. ChatData keeps three message lists, a list of filtered player
 * ids, connection and login flags, and the current channel, which starts as general.
 */
using System;
using System.Collections.Generic;

public class ChatCard
{
	public int TemplateId;

	public bool Awakened;
}

public class ChatMessage
{
	public ChatMessageType Type;

	public bool IsHistory;

	public int ChannelId;

	public long UserId;

	public string UserName;

	public long TimeUtc;

	public string Text;

	public ChatCard Card;

	public RuneData Rune;

	public string OpponentGuildName;

	public string GuildDuelMemberName;

	public string GuildDuelRivalName;
}

public class ChatData
{
	public List<long> FilterPlayerList = new List<long>();

	public List<ChatMessage> MiniMessageList = new List<ChatMessage>();

	public List<ChatMessage> GeneralMessageList = new List<ChatMessage>();

	public List<ChatMessage> GuildMessageList = new List<ChatMessage>();

	public bool IsLoginExpired;

	public bool IsChatServerConnected;

	public bool IsGuildChannelEntered;

	public ChatChannelType CurrentChannel = ChatChannelType.general;

	public int ChannelId;
}
