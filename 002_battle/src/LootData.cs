/*
 * Loot records. LootItem and LootChest each have optional slots for a card, rune or discovery,
 * essence and other rewards. The world boss handler fills exactly one slot per LootItem, so a
 * reader finds the kind of an item by the slot that is not null.
 */
using System.Collections.Generic;

/// 卡片战利品
public class LootCard {
	public int CardTemplateId;  //怪卡片Id
	public int RainbowCardStar;		//彩卡星级
	/// <summary>
	/// The world boss handler sets only this flag, so CardTemplateId stays 0 for a demon card
	/// reward.
	/// </summary>
	public bool IsDemonCard;    //是否有恶魔卡
}

/// 符文战利品
public class LootRune {
	public bool Sold;		//是否被卖掉
	public bool FromDiscovery;		//是否来自头目探索
	public RuneInfo RuneInfo;
}

/// 头目探索
public class LootDiscovery {
	public int IndexSelected;
	public List<LootRune> LootRunes;
}

public class LootScroll {
	public commdef.SCROLL_TYPE Type;
	public int Count;
}

public class LootCardPiece {
	public int TemplateId;
	public int Count;
}

/// 觉醒道具掉落物
public class LootEssence {
	public commdef.AWAKEN_MATERIAL Type;
	public commdef.ESSENCE_LEVEL Level;
	public int Count;
}

/// <summary>
/// The world boss handler sets a single field here (gold, diamond or scroll), so the other ints
/// stay 0 and references stay null.
/// </summary>
public class LootOther {
	public int Gold;
	public int Diamond;
	public int Energy;
	public int SecretTicketTemplateId;  //地下城秘闻票Id
	public LootScroll Scroll;
	public LootCardPiece CardPiece;
}

public class LootChest {
	public LootCard Card;
	public LootDiscovery Discovery;
	public LootEssence Essence;
	public LootOther Other;
}

public class LootItem {
	public LootCard Card;
	public LootRune Rune;
	public LootEssence Essence;
	public LootOther Other;
}
