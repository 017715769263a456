/*
 * Defines protobuf-net message classes for battle events and results: arena and guild duel
 * outcomes, rune and chest loot, battle and stage end, stage start and turn start. The classes
 * only hold data, and the ProtoContract and ProtoMember attributes decide how each property maps
 * to a wire tag. Required fields are plain backing fields. Optional scalar and string fields use a
 * nullable backing field with matching Specified, ShouldSerialize and Reset members, so that "not
 * sent" can be told apart from a zero, false or empty value. Optional message fields use null for
 * absence. Messages nest: GuildDuelResult holds two GuildDuelResultRound, and Chest holds a
 * ChestLootRune that holds a list of LootRune.
 */
namespace pb.battle
{
  /// <summary>
  /// Arena outcome with seven required fields on tags 1 to 7. Because IsRequired is true,
  /// protobuf-net writes each field even when it holds the default, so a zero point change still
  /// appears on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArenaResult")]
  public class ArenaResult : global::ProtoBuf.IExtensible
  {
    private int _my_arena_point;
    private string _rival_name;
    private int _rival_level;
    private int _rival_arena_point;
    private int _glory_reward;
    private int _arena_point_win;
    private int _arena_point_lose;
    /// <summary>
    /// TwosComplement writes the int as a plain varint with no zigzag step, so a negative value
    /// costs ten bytes on the wire, while small non-negative values stay short.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"my_arena_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int my_arena_point
    {
      get { return _my_arena_point; }
      set { _my_arena_point = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rival_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rival_name
    {
      get { return _rival_name; }
      set { _rival_name = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rival_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rival_level
    {
      get { return _rival_level; }
      set { _rival_level = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rival_arena_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rival_arena_point
    {
      get { return _rival_arena_point; }
      set { _rival_arena_point = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"glory_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int glory_reward
    {
      get { return _glory_reward; }
      set { _glory_reward = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"arena_point_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int arena_point_win
    {
      get { return _arena_point_win; }
      set { _arena_point_win = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"arena_point_lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int arena_point_lose
    {
      get { return _arena_point_lose; }
      set { _arena_point_lose = value; }
    }
    /// <summary>
    /// Keeps fields read from the wire whose tags match no member here, so they are not lost when
    /// the object is written again; it stays null until something asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// Extensible.GetExtensionObject creates the store on first use when createIfMissing is true
    /// and otherwise may return null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Result of one guild duel round; all four fields are required and always written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildDuelResultRound")]
  public class GuildDuelResultRound : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A bool is encoded as a varint of 0 or 1; DataFormat.Default is the normal encoding for it.
    /// </summary>
    private bool _is_victory;
    private int _rival_hp_lost;
    private int _reward_guild_point;
    private int _extra_guild_point;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_victory", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_victory
    {
      get { return _is_victory; }
      set { _is_victory = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rival_hp_lost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rival_hp_lost
    {
      get { return _rival_hp_lost; }
      set { _rival_hp_lost = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"reward_guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_guild_point
    {
      get { return _reward_guild_point; }
      set { _reward_guild_point = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"extra_guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int extra_guild_point
    {
      get { return _extra_guild_point; }
      set { _extra_guild_point = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Guild duel summary holding the two rounds as nested, length-delimited messages on tags 3 and
  /// 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildDuelResult")]
  public class GuildDuelResult : global::ProtoBuf.IExtensible
  {
    private string _opponent_guild_name;
    private string _rival_name;
    /// <summary>
    /// Both round fields start as null until a caller assigns them or deserialization fills them.
    /// </summary>
    private pb.battle.GuildDuelResultRound _round_1;
    private pb.battle.GuildDuelResultRound _round_2;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opponent_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string opponent_guild_name
    {
      get { return _opponent_guild_name; }
      set { _opponent_guild_name = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rival_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rival_name
    {
      get { return _rival_name; }
      set { _rival_name = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"round_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pb.battle.GuildDuelResultRound round_1
    {
      get { return _round_1; }
      set { _round_1 = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"round_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pb.battle.GuildDuelResultRound round_2
    {
      get { return _round_2; }
      set { _round_2 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
	
  /// <summary>
  /// Pairs a pb.common.Rune with a flag; both are required, so the rune is always written as a
  /// nested message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LootRune")]
  public class LootRune : global::ProtoBuf.IExtensible
  {
    private pb.common.Rune _data;
    private bool _from_discovery;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pb.common.Rune data
    {
      get { return _data; }
      set { _data = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"from_discovery", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool from_discovery
    {
      get { return _from_discovery; }
      set { _from_discovery = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChestLootRune")]
  public class ChestLootRune : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Created eagerly and readonly, so the getter never returns null and callers fill it with Add.
    /// protobuf-net adds decoded items to this same instance, so reading into an object that
    /// already has items appends to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.LootRune> _loot_rune = new global::System.Collections.Generic.List<pb.battle.LootRune>();
    /// <summary>
    /// Repeated field with no IsRequired: an empty list writes nothing, and each item is written as
    /// its own tag-1 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"loot_rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.LootRune> loot_rune
    {
      get { return _loot_rune; }
    }
  
    /// <summary>
    /// Required int written even when 0. The class itself does not tie this value to the number of
    /// entries in loot_rune.
    /// </summary>
    private int _select_index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"select_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int select_index
    {
      get { return _select_index; }
      set { _select_index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  

  /// <summary>
  /// Loot contents in which every field is optional; only the fields that are set go on the wire,
  /// so a chest with just gold writes a single tag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Chest")]
  public class Chest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means the field was not sent, which is distinct from a sent value of 0.
    /// </summary>
    private int? _loot_gold;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"loot_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_gold
    {
      // Returns 0 when absent, so read loot_goldSpecified to tell "no gold" from "zero gold".
      get { return _loot_gold ?? default(int); }
      // Assigning any value, 0 included, marks the field as present and causes it to be written.
      set { _loot_gold = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_goldSpecified
    {
      get { return _loot_gold != null; }
      // Acts only when the requested state differs from the current one. Example: absent, set to
      // true, stores this.loot_gold, which is 0, so a 0 is then written; present with 7, set to
      // false, becomes null; present with 7, set to true, stays 7.
      set { if (value == (_loot_gold == null)) _loot_gold = value ? this.loot_gold : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds this private method by its ShouldSerialize name pattern and skips tag 1
    /// when it returns false.
    /// </summary>
    private bool ShouldSerializeloot_gold() { return loot_goldSpecified; }
    /// <summary>
    /// Found by the same naming convention; returns the field to the absent state.
    /// </summary>
    private void Resetloot_gold() { loot_goldSpecified = false; }

    private int? _loot_diamond;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"loot_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_diamond
    {
      get { return _loot_diamond ?? default(int); }
      set { _loot_diamond = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_diamondSpecified
    {
      get { return _loot_diamond != null; }
      set { if (value == (_loot_diamond == null)) _loot_diamond = value ? this.loot_diamond : (int?)null; }
    }
    private bool ShouldSerializeloot_diamond() { return loot_diamondSpecified; }
    private void Resetloot_diamond() { loot_diamondSpecified = false; }

    private int? _loot_energy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"loot_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_energy
    {
      get { return _loot_energy ?? default(int); }
      set { _loot_energy = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_energySpecified
    {
      get { return _loot_energy != null; }
      set { if (value == (_loot_energy == null)) _loot_energy = value ? this.loot_energy : (int?)null; }
    }
    private bool ShouldSerializeloot_energy() { return loot_energySpecified; }
    private void Resetloot_energy() { loot_energySpecified = false; }
    
    /// <summary>
    /// Message-typed optional fields need no Specified pair: null means absent, and
    /// DefaultValue(null) marks null as the value not to write.
    /// </summary>
    private pb.common.ScrollInfo _loot_scroll = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"loot_scroll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.common.ScrollInfo loot_scroll
    {
      get { return _loot_scroll; }
      set { _loot_scroll = value; }
    }
    
    private pb.common.PieceInfo _loot_piece = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"loot_piece", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.common.PieceInfo loot_piece
    {
      get { return _loot_piece; }
      set { _loot_piece = value; }
    }
    
    private pb.common.EssenceInfo _loot_essence = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"loot_essence", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.common.EssenceInfo loot_essence
    {
      get { return _loot_essence; }
      set { _loot_essence = value; }
    }
    
    /// <summary>
    /// Same nullable pattern as loot_gold. A template id of 0 cannot be told from "no card" without
    /// loot_card_template_idSpecified.
    /// </summary>
    private int? _loot_card_template_id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"loot_card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_card_template_id
    {
      get { return _loot_card_template_id ?? default(int); }
      set { _loot_card_template_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_card_template_idSpecified
    {
      get { return _loot_card_template_id != null; }
      set { if (value == (_loot_card_template_id == null)) _loot_card_template_id = value ? this.loot_card_template_id : (int?)null; }
    }
    private bool ShouldSerializeloot_card_template_id() { return loot_card_template_idSpecified; }
    private void Resetloot_card_template_id() { loot_card_template_idSpecified = false; }

    private int? _loot_rainbow_star;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"loot_rainbow_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_rainbow_star
    {
      get { return _loot_rainbow_star ?? default(int); }
      set { _loot_rainbow_star = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_rainbow_starSpecified
    {
      get { return _loot_rainbow_star != null; }
      set { if (value == (_loot_rainbow_star == null)) _loot_rainbow_star = value ? this.loot_rainbow_star : (int?)null; }
    }
    private bool ShouldSerializeloot_rainbow_star() { return loot_rainbow_starSpecified; }
    private void Resetloot_rainbow_star() { loot_rainbow_starSpecified = false; }

    /// <summary>
    /// Three states: null (not sent), false and true. The getter folds null into false, so use
    /// loot_demon_cardSpecified to see whether a value was sent.
    /// </summary>
    private bool? _loot_demon_card;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"loot_demon_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool loot_demon_card
    {
      get { return _loot_demon_card ?? default(bool); }
      set { _loot_demon_card = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_demon_cardSpecified
    {
      get { return _loot_demon_card != null; }
      // Setting Specified to true on an absent field stores false, because the getter's default
      // for bool is false.
      set { if (value == (_loot_demon_card == null)) _loot_demon_card = value ? this.loot_demon_card : (bool?)null; }
    }
    private bool ShouldSerializeloot_demon_card() { return loot_demon_cardSpecified; }
    private void Resetloot_demon_card() { loot_demon_cardSpecified = false; }

    /// <summary>
    /// Optional nested message on tag 10; when null, neither the wrapper nor its list and
    /// select_index are written.
    /// </summary>
    private pb.battle.ChestLootRune _loot_rune = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"loot_rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.ChestLootRune loot_rune
    {
      get { return _loot_rune; }
      set { _loot_rune = value; }
    }

    /// <summary>
    /// Same nullable and Specified pattern as the other optional ints, on tag 11.
    /// </summary>
    private int? _loot_secret_ticket;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"loot_secret_ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loot_secret_ticket
    {
      get { return _loot_secret_ticket ?? default(int); }
      set { _loot_secret_ticket = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool loot_secret_ticketSpecified
    {
      get { return _loot_secret_ticket != null; }
      set { if (value == (_loot_secret_ticket == null)) _loot_secret_ticket = value ? this.loot_secret_ticket : (int?)null; }
    }
    private bool ShouldSerializeloot_secret_ticket() { return loot_secret_ticketSpecified; }
    private void Resetloot_secret_ticket() { loot_secret_ticketSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both fields are optional. A message that carries neither reads as can_revive false and
  /// revive_diamond 0, with both Specified properties false.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleEnd")]
  public class BattleEnd : global::ProtoBuf.IExtensible
  {
    private bool? _can_revive;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"can_revive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool can_revive
    {
      get { return _can_revive ?? default(bool); }
      set { _can_revive = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool can_reviveSpecified
    {
      get { return _can_revive != null; }
      // Setting to true on an absent field stores false; setting to false clears the value so tag
      // 1 is skipped on write.
      set { if (value == (_can_revive == null)) _can_revive = value ? this.can_revive : (bool?)null; }
    }
    private bool ShouldSerializecan_revive() { return can_reviveSpecified; }
    private void Resetcan_revive() { can_reviveSpecified = false; }

    /// <summary>
    /// Independent of can_revive: nothing in this class requires one field to be set when the other
    /// is.
    /// </summary>
    private int? _revive_diamond;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"revive_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int revive_diamond
    {
      get { return _revive_diamond ?? default(int); }
      set { _revive_diamond = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool revive_diamondSpecified
    {
      get { return _revive_diamond != null; }
      set { if (value == (_revive_diamond == null)) _revive_diamond = value ? this.revive_diamond : (int?)null; }
    }
    private bool ShouldSerializerevive_diamond() { return revive_diamondSpecified; }
    private void Resetrevive_diamond() { revive_diamondSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Combines a required index, a repeated list and two optional strings; only stage_index is
  /// always written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StageStart")]
  public class StageStart : global::ProtoBuf.IExtensible
  {
    private int _stage_index;
    /// <summary>
    /// Readonly and created eagerly like loot_rune, so decoded values are appended to this
    /// instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<commdef.MANA> _gem = new global::System.Collections.Generic.List<commdef.MANA>();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"stage_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_index
    {
      get { return _stage_index; }
      set { _stage_index = value; }
    }
    /// <summary>
    /// No IsPacked is set, so each entry is written with its own tag 2 and TwosComplement varint
    /// rather than as one packed block.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"gem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<commdef.MANA> gem
    {
      get { return _gem; }
    }
  
    private string _rival_guild_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rival_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rival_guild_name
    {
      // Returns an empty string when the field is absent. Check rival_guild_nameSpecified to tell
      // absent from a sent empty string.
      get { return _rival_guild_name ?? ""; }
      // Assigning null through the setter returns the field to the absent state, the same as
      // Resetrival_guild_name.
      set { _rival_guild_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rival_guild_nameSpecified
    {
      get { return _rival_guild_name != null; }
      // Marking as specified while absent stores the getter's empty string, so an empty string is
      // written on tag 3.
      set { if (value == (_rival_guild_name == null)) _rival_guild_name = value ? this.rival_guild_name : (string)null; }
    }
    /// <summary>
    /// protobuf-net uses this to skip tag 3 whenever the backing field is null.
    /// </summary>
    private bool ShouldSerializerival_guild_name() { return rival_guild_nameSpecified; }
    private void Resetrival_guild_name() { rival_guild_nameSpecified = false; }
  
    private string _rival_name;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rival_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rival_name
    {
      // Same absent-versus-empty rule as rival_guild_name, applied to tag 4.
      get { return _rival_name ?? ""; }
      set { _rival_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rival_nameSpecified
    {
      get { return _rival_name != null; }
      set { if (value == (_rival_name == null)) _rival_name = value ? this.rival_name : (string)null; }
    }
    private bool ShouldSerializerival_name() { return rival_nameSpecified; }
    private void Resetrival_name() { rival_nameSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Stage outcome; both fields are required, so a loss is still written explicitly as win false.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StageEnd")]
  public class StageEnd : global::ProtoBuf.IExtensible
  {
    private int _stage_index;
    private bool _win;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"stage_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_index
    {
      get { return _stage_index; }
      set { _stage_index = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool win
    {
      get { return _win; }
      set { _win = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only the unit id for a turn. It is required, so an id of 0 is still written on tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TurnStart")]
  public class TurnStart : global::ProtoBuf.IExtensible
  {
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id
    {
      get { return _unit_id; }
      set { _unit_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
