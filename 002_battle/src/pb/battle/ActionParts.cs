/*
 * Protocol Buffers message types, read and written by protobuf-net, that describe what a battle
 * step did. A SpellCast holds SpellCastInfo casts, each cast holds board effects (SpellMatrix
 * wrapping a MatrixEffect) and shots (SpellShoot), and both kinds carry a Flutter whose lists name
 * the unit changes, from UnitUpdate to rune prefix triggers. Each ProtoMember number is that
 * property's tag on the wire, so a tag must keep its number and meaning for both sides to agree.
 * Required values are plain fields, optional scalars are nullables paired with a Specified flag,
 * and repeated values are read-only lists the serializer fills in place. Every type implements
 * IExtensible, so fields with tags it does not declare are kept across a read and rewrite.
 */
namespace pb.battle
{
  /// <summary>
  /// A gem swap: the two board positions, numbered as in C_MOVE_GEM.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExchangeGem")]
  public class ExchangeGem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required, so protobuf-net writes it even when it is 0. TwosComplement is the plain varint
    /// form: small non-negative positions take one byte, while a negative value would take ten.
    /// </summary>
    private int _src;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"src", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int src { get { return _src; } set { _src = value; } }

    /// <summary>
    /// Tag 2. Both positions are required, and each is stored as its own value, so a swap from 3 to
    /// 4 and one from 4 to 3 are different messages.
    /// </summary>
    private int _dst;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dst { get { return _dst; } set { _dst = value; } }

    /// <summary>
    /// Holds the fields read under tags this type does not declare, so they can be written back out
    /// unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Extensible.GetExtensionObject creates the store only when createIfMissing is true. A message
    /// that never met an unknown tag therefore keeps extensionObject null and costs nothing extra.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One matched group: its board positions, the units that absorb its mana, and whether it surged.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MatchGem")]
  public class MatchGem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeated and not marked IsPacked, so each position goes on the wire as its own tag-1 entry.
    /// The readonly list is created with the object and filled in place when read, so a group sent
    /// with no slots reads as an empty list, never as null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _slot = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> slot { get { return _slot; } }

    /// <summary>
    /// Each MatchGemAbsorb is a nested message written length-prefixed under tag 2. The list keeps
    /// the order in which entries were read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.MatchGemAbsorb> _absorb = new global::System.Collections.Generic.List<pb.battle.MatchGemAbsorb>();
    [global::ProtoBuf.ProtoMember(2, Name=@"absorb", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.MatchGemAbsorb> absorb { get { return _absorb; } }

    /// <summary>
    /// Null means the flag was not sent. The getter then reports false, so only mana_surgeSpecified
    /// tells an absent flag from an explicit false.
    /// </summary>
    private bool? _mana_surge;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mana_surge", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool mana_surge { get { return _mana_surge ?? default(bool); } set { _mana_surge = value; } }
    /// <summary>
    /// Setting true on an absent value stores what the getter returns at that moment, false here,
    /// and so makes it present. Setting false clears it back to null, and setting the state it
    /// already has changes nothing. XmlIgnore and Browsable(false) keep this helper out of XML
    /// output and property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool mana_surgeSpecified { get { return _mana_surge != null; } set { if (value == (_mana_surge == null)) _mana_surge = value ? this.mana_surge : (bool?)null; } }
    /// <summary>
    /// The serializer checks ShouldSerialize so the field is left off the wire while absent. Reset,
    /// the matching member of the same naming pattern, returns it to absent.
    /// </summary>
    private bool ShouldSerializemana_surge() { return mana_surgeSpecified; }
    private void Resetmana_surge() { mana_surgeSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Gems turned into dst_mana at the given positions.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TransformGem")]
  public class TransformGem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required enum, written as its integer value through a varint, even when that value is 0.
    /// </summary>
    private commdef.MANA _dst_mana;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dst_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.MANA dst_mana { get { return _dst_mana; } set { _dst_mana = value; } }

    /// <summary>
    /// Every position listed becomes the single dst_mana, so one TransformGem covers any number of
    /// gems that turn into the same mana. The list order is the order the positions were sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _position = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> position { get { return _position; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Explosion centres and the gems each blast removes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExplodeGem")]
  public class ExplodeGem : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// center (tag 1) and match (tag 2) are separate lists. This type holds nothing that pairs an
    /// entry of one with an entry of the other.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _center = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"center", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> center { get { return _center; } }

    /// <summary>
    /// Reuses MatchGem, so each blast group carries its slots, absorb entries and surge flag in the
    /// same shape as an ordinary match.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.MatchGem> _match = new global::System.Collections.Generic.List<pb.battle.MatchGem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"match", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.MatchGem> match { get { return _match; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One board effect; which of transform, explode or destroy is read depends on effect_type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MatrixEffect")]
  public class MatrixEffect : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required. With DataFormat.Default an enum is still written as its varint integer. A reader
    /// switches on it to choose among transform, explode and destroy.
    /// </summary>
    private pb.battle.MATRIX_EFFECT _effect_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"effect_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pb.battle.MATRIX_EFFECT effect_type { get { return _effect_type; } set { _effect_type = value; } }

    /// <summary>
    /// Optional nested message. It starts null, DefaultValue(null) marks null as the value not to
    /// write, and an absent one reads back as null, so check it before use.
    /// </summary>
    private pb.battle.TransformGem _transform = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"transform", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.TransformGem transform { get { return _transform; } set { _transform = value; } }

    /// <summary>
    /// Same optional handling as transform: written only when assigned, null when absent.
    /// </summary>
    private pb.battle.ExplodeGem _explode = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"explode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.ExplodeGem explode { get { return _explode; } set { _explode = value; } }

    /// <summary>
    /// Unlike transform and explode this is a list of MatchGem groups. It is never null, and an
    /// effect without groups just has it empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.MatchGem> _destroy = new global::System.Collections.Generic.List<pb.battle.MatchGem>();
    [global::ProtoBuf.ProtoMember(4, Name=@"destroy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.MatchGem> destroy { get { return _destroy; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A unit's spell at stage start.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnitSpell")]
  public class UnitSpell : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required spell id, written even when 0.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id { get { return _id; } set { _id = value; } }

    /// <summary>
    /// Required, like id, so every UnitSpell carries a level.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level { get { return _level; } set { _level = value; } }

    /// <summary>
    /// Absent reads 0 here, not -1 as in SpellUpdate. A getter value of 0 can therefore mean not
    /// sent or a real zero; manaSpecified tells them apart.
    /// </summary>
    private int? _mana;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mana { get { return _mana ?? default(int); } set { _mana = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool manaSpecified { get { return _mana != null; } set { if (value == (_mana == null)) _mana = value ? this.mana : (int?)null; } }
    private bool ShouldSerializemana() { return manaSpecified; }
    private void Resetmana() { manaSpecified = false; }

    /// <summary>
    /// Same 0 fallback and Specified pairing as mana, under tag 4.
    /// </summary>
    private int? _max_mana;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"max_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_mana { get { return _max_mana ?? default(int); } set { _max_mana = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool max_manaSpecified { get { return _max_mana != null; } set { if (value == (_max_mana == null)) _max_mana = value ? this.max_mana : (int?)null; } }
    private bool ShouldSerializemax_mana() { return max_manaSpecified; }
    private void Resetmax_mana() { max_manaSpecified = false; }

    /// <summary>
    /// Tag 5, again with a 0 fallback. Code that needs to know whether a maximum cooldown was sent
    /// must read max_cooldownSpecified.
    /// </summary>
    private int? _max_cooldown;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"max_cooldown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_cooldown { get { return _max_cooldown ?? default(int); } set { _max_cooldown = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool max_cooldownSpecified { get { return _max_cooldown != null; } set { if (value == (_max_cooldown == null)) _max_cooldown = value ? this.max_cooldown : (int?)null; } }
    private bool ShouldSerializemax_cooldown() { return max_cooldownSpecified; }
    private void Resetmax_cooldown() { max_cooldownSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A spell's new mana and cooldown; an absent value reads -1, meaning unchanged.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpellUpdate")]
  public class SpellUpdate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required, the spell the update applies to.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id { get { return _id; } set { _id = value; } }

    /// <summary>
    /// Absent reads -1 through the ?? fallback. Worked case: a message holding only id and cooldown
    /// 3 gives mana -1 with manaSpecified false, and cooldown 3 with cooldownSpecified true.
    /// </summary>
    private int? _mana;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mana { get { return _mana ?? -1; } set { _mana = value; } }
    /// <summary>
    /// Because of the -1 fallback, setting manaSpecified to true on an absent value stores -1. The
    /// field then goes on the wire as an explicit -1 instead of being left off.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool manaSpecified { get { return _mana != null; } set { if (value == (_mana == null)) _mana = value ? this.mana : (int?)null; } }
    private bool ShouldSerializemana() { return manaSpecified; }
    private void Resetmana() { manaSpecified = false; }

    /// <summary>
    /// Same -1 fallback as mana. A real cooldown of 0 is sent and reads back as 0 with
    /// cooldownSpecified true, which keeps it distinct from an absent value.
    /// </summary>
    private int? _cooldown;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cooldown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cooldown { get { return _cooldown ?? -1; } set { _cooldown = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool cooldownSpecified { get { return _cooldown != null; } set { if (value == (_cooldown == null)) _cooldown = value ? this.cooldown : (int?)null; } }
    private bool ShouldSerializecooldown() { return cooldownSpecified; }
    private void Resetcooldown() { cooldownSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A buff on a unit and the turns it lasts.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuffInfo")]
  public class BuffInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required enum, written as its integer value.
    /// </summary>
    private commdef.BUFF_TYPE _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.BUFF_TYPE type { get { return _type; } set { _type = value; } }

    /// <summary>
    /// Required turn count, written even when 0.
    /// </summary>
    private int _duration_turn;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"duration_turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int duration_turn { get { return _duration_turn; } set { _duration_turn = value; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// What a killed unit drops, one entry per drop.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KilledLoot")]
  public class KilledLoot : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The three drop lists are independent: an empty energy list with a non-empty gold list is a
    /// valid loot. Nothing in this type links the position of an entry in one list to a position in
    /// another.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _energy = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> energy { get { return _energy; } }

    /// <summary>
    /// Tag 2, same int list shape as energy.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _gold = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> gold { get { return _gold; } }

    /// <summary>
    /// Tag 3, same shape again.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _diamond = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> diamond { get { return _diamond; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// New values of a unit's attributes. Absent hp, max_hp and step read -1 (unchanged); buff replaces the unit's whole buff list only when buff_update is true; dead is absent unless the unit dies (true) or revives (false).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnitUpdate")]
  public class UnitUpdate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required. It is the only field every UnitUpdate is sure to carry, so it is the key for
    /// matching the update to a unit.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Absent reads -1. Worked case: hp sent as 0 reads 0 with hpSpecified true, while hp not sent
    /// reads -1 with hpSpecified false. A check for -1 and a check of hpSpecified give the same
    /// answer unless -1 itself is sent.
    /// </summary>
    private int? _hp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp { get { return _hp ?? -1; } set { _hp = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool hpSpecified { get { return _hp != null; } set { if (value == (_hp == null)) _hp = value ? this.hp : (int?)null; } }
    private bool ShouldSerializehp() { return hpSpecified; }
    private void Resethp() { hpSpecified = false; }

    /// <summary>
    /// Same -1 fallback and Specified handling as hp, under tag 3.
    /// </summary>
    private int? _max_hp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"max_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_hp { get { return _max_hp ?? -1; } set { _max_hp = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool max_hpSpecified { get { return _max_hp != null; } set { if (value == (_max_hp == null)) _max_hp = value ? this.max_hp : (int?)null; } }
    private bool ShouldSerializemax_hp() { return max_hpSpecified; }
    private void Resetmax_hp() { max_hpSpecified = false; }

    /// <summary>
    /// Tag 4, with the same -1 fallback.
    /// </summary>
    private int? _step;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int step { get { return _step ?? -1; } set { _step = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool stepSpecified { get { return _step != null; } set { if (value == (_step == null)) _step = value ? this.step : (int?)null; } }
    private bool ShouldSerializestep() { return stepSpecified; }
    private void Resetstep() { stepSpecified = false; }

    /// <summary>
    /// Nested SpellUpdate messages, each with its own -1 fallbacks for mana and cooldown. The list
    /// is empty, not null, when none were sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.SpellUpdate> _spell = new global::System.Collections.Generic.List<pb.battle.SpellUpdate>();
    [global::ProtoBuf.ProtoMember(5, Name=@"spell", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.SpellUpdate> spell { get { return _spell; } }

    /// <summary>
    /// Absent reads false, the same as an explicit false. Worked case: buff_update true with an
    /// empty buff list clears every buff. An empty buff list without the flag leaves the buffs as
    /// they were.
    /// </summary>
    private bool? _buff_update;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"buff_update", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool buff_update { get { return _buff_update ?? default(bool); } set { _buff_update = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool buff_updateSpecified { get { return _buff_update != null; } set { if (value == (_buff_update == null)) _buff_update = value ? this.buff_update : (bool?)null; } }
    private bool ShouldSerializebuff_update() { return buff_updateSpecified; }
    private void Resetbuff_update() { buff_updateSpecified = false; }

    /// <summary>
    /// Only meaningful together with buff_update. The list itself is always present, so emptiness
    /// alone says nothing about whether to replace.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.BuffInfo> _buff = new global::System.Collections.Generic.List<pb.battle.BuffInfo>();
    [global::ProtoBuf.ProtoMember(7, Name=@"buff", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.BuffInfo> buff { get { return _buff; } }

    /// <summary>
    /// The getter returns false when absent, the same value a revive sends. Read deadSpecified
    /// first: false from the getter alone cannot tell a revive from no change.
    /// </summary>
    private bool? _dead;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"dead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dead { get { return _dead ?? default(bool); } set { _dead = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool deadSpecified { get { return _dead != null; } set { if (value == (_dead == null)) _dead = value ? this.dead : (bool?)null; } }
    private bool ShouldSerializedead() { return deadSpecified; }
    private void Resetdead() { deadSpecified = false; }

    /// <summary>
    /// Optional nested message, null unless sent.
    /// </summary>
    private pb.battle.KilledLoot _killed_loot = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"killed_loot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.KilledLoot killed_loot { get { return _killed_loot; } set { _killed_loot = value; } }

    /// <summary>
    /// Ints under tag 10. remove_spell and add_spell are separate lists, so one update can take
    /// spells away and add others.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _remove_spell = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(10, Name=@"remove_spell", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> remove_spell { get { return _remove_spell; } }

    /// <summary>
    /// Tag 11, the same int list shape as remove_spell.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _add_spell = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(11, Name=@"add_spell", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> add_spell { get { return _add_spell; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// An amount for one unit: damage for dot and bomb, hp for hot and heal, damage for reflect, hp for leech. is_endure marks damage the unit takes itself.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnitValue")]
  public class UnitValue : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required id of the unit the amount applies to.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Required amount, a varint. Which quantity it stands for depends on the Flutter list holding
    /// the entry.
    /// </summary>
    private int _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value { get { return _value; } set { _value = value; } }

    /// <summary>
    /// Absent reads false, so only is_endureSpecified shows whether the flag was sent at all.
    /// </summary>
    private bool? _is_endure;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_endure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_endure { get { return _is_endure ?? default(bool); } set { _is_endure = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_endureSpecified { get { return _is_endure != null; } set { if (value == (_is_endure == null)) _is_endure = value ? this.is_endure : (bool?)null; } }
    private bool ShouldSerializeis_endure() { return is_endureSpecified; }
    private void Resetis_endure() { is_endureSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Damage a spell deals to one unit.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpellDamage")]
  public class SpellDamage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required target unit id.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Required enum, written as its integer value.
    /// </summary>
    private commdef.SPELL_DAMAGE_TYPE _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.SPELL_DAMAGE_TYPE type { get { return _type; } set { _type = value; } }

    /// <summary>
    /// Required, so a damage of 0 is still written and read back as 0.
    /// </summary>
    private int _damage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int damage { get { return _damage; } set { _damage = value; } }

    /// <summary>
    /// Absent reads false. An entry without the flag is handled the same as one with an explicit
    /// false unless a reader checks ignore_defenseSpecified.
    /// </summary>
    private bool? _ignore_defense;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ignore_defense", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool ignore_defense { get { return _ignore_defense ?? default(bool); } set { _ignore_defense = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ignore_defenseSpecified { get { return _ignore_defense != null; } set { if (value == (_ignore_defense == null)) _ignore_defense = value ? this.ignore_defense : (bool?)null; } }
    private bool ShouldSerializeignore_defense() { return ignore_defenseSpecified; }
    private void Resetignore_defense() { ignore_defenseSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A spell triggered on a unit; stack is absent when the spell does not stack.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TriggerCast")]
  public class TriggerCast : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required id of the casting unit.
    /// </summary>
    private int _caster_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"caster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int caster_id { get { return _caster_id; } set { _caster_id = value; } }

    /// <summary>
    /// Required, the spell that was triggered.
    /// </summary>
    private int _spell_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spell_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_id { get { return _spell_id; } set { _spell_id = value; } }

    /// <summary>
    /// Absent reads 0. Since 0 could also be a sent count, stackSpecified false is the only sign
    /// that no stack value came with the trigger.
    /// </summary>
    private int? _stack;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stack { get { return _stack ?? default(int); } set { _stack = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool stackSpecified { get { return _stack != null; } set { if (value == (_stack == null)) _stack = value ? this.stack : (int?)null; } }
    private bool ShouldSerializestack() { return stackSpecified; }
    private void Resetstack() { stackSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A buff mounted on a unit.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MountBuff")]
  public class MountBuff : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required id of the unit that receives the buff.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Required buff enum. Unlike BuffInfo there is no duration here.
    /// </summary>
    private commdef.BUFF_TYPE _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.BUFF_TYPE type { get { return _type; } set { _type = value; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A buff a unit resisted.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuffResist")]
  public class BuffResist : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required id of the unit that resisted.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Required enum of the resist kind, written as its integer value.
    /// </summary>
    private commdef.BUFF_RESIST_TYPE _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.BUFF_RESIST_TYPE type { get { return _type; } set { _type = value; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A rare rune prefix that fired on a unit.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePrefixTrigger")]
  public class RunePrefixTrigger : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required id of the unit the prefix fired on.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Required enum, written as its integer value.
    /// </summary>
    private commdef.RUNE_PREFIX _prefix_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"prefix_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.RUNE_PREFIX prefix_type { get { return _prefix_type; } set { _prefix_type = value; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The changes to units after one step of the battle, applied in the order of Battle.FlutterProcess.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Flutter")]
  public class Flutter : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tag 1. Each UnitUpdate carries its own -1 fallbacks and flags, so one Flutter can hold
    /// several updates with different fields present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitUpdate> _update = new global::System.Collections.Generic.List<pb.battle.UnitUpdate>();
    [global::ProtoBuf.ProtoMember(1, Name=@"update", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitUpdate> update { get { return _update; } }

    /// <summary>
    /// dot, hot, bomb, reflect, heal and leech all reuse UnitValue. The list a UnitValue sits in is
    /// what decides how its value is read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitValue> _dot = new global::System.Collections.Generic.List<pb.battle.UnitValue>();
    [global::ProtoBuf.ProtoMember(2, Name=@"dot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitValue> dot { get { return _dot; } }

    /// <summary>
    /// Tag 3, UnitValue entries, read as hp per the UnitValue rule.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitValue> _hot = new global::System.Collections.Generic.List<pb.battle.UnitValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"hot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitValue> hot { get { return _hot; } }

    /// <summary>
    /// Tag 4, UnitValue entries read as damage.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitValue> _bomb = new global::System.Collections.Generic.List<pb.battle.UnitValue>();
    [global::ProtoBuf.ProtoMember(4, Name=@"bomb", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitValue> bomb { get { return _bomb; } }

    /// <summary>
    /// TriggerCast entries under tag 5, each with its own optional stack.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.TriggerCast> _trigger = new global::System.Collections.Generic.List<pb.battle.TriggerCast>();
    [global::ProtoBuf.ProtoMember(5, Name=@"trigger", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.TriggerCast> trigger { get { return _trigger; } }

    /// <summary>
    /// SpellDamage entries carry a damage type and an ignore_defense flag, which the UnitValue
    /// lists do not.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.SpellDamage> _damage = new global::System.Collections.Generic.List<pb.battle.SpellDamage>();
    [global::ProtoBuf.ProtoMember(6, Name=@"damage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.SpellDamage> damage { get { return _damage; } }

    /// <summary>
    /// Tag 7, UnitValue entries read as damage.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitValue> _reflect = new global::System.Collections.Generic.List<pb.battle.UnitValue>();
    [global::ProtoBuf.ProtoMember(7, Name=@"reflect", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitValue> reflect { get { return _reflect; } }

    /// <summary>
    /// Tag 8, UnitValue entries read as hp.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitValue> _heal = new global::System.Collections.Generic.List<pb.battle.UnitValue>();
    [global::ProtoBuf.ProtoMember(8, Name=@"heal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitValue> heal { get { return _heal; } }

    /// <summary>
    /// Bare ints with no value attached, unlike heal.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _heal_prevented = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(9, Name=@"heal_prevented", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> heal_prevented { get { return _heal_prevented; } }

    /// <summary>
    /// Tag 10, UnitValue entries read as hp.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitValue> _leech = new global::System.Collections.Generic.List<pb.battle.UnitValue>();
    [global::ProtoBuf.ProtoMember(10, Name=@"leech", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitValue> leech { get { return _leech; } }

    /// <summary>
    /// Tag 11, one MountBuff per entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.MountBuff> _mount_buff = new global::System.Collections.Generic.List<pb.battle.MountBuff>();
    [global::ProtoBuf.ProtoMember(11, Name=@"mount_buff", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.MountBuff> mount_buff { get { return _mount_buff; } }

    /// <summary>
    /// Tag 12, one BuffResist per entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.BuffResist> _buff_resist = new global::System.Collections.Generic.List<pb.battle.BuffResist>();
    [global::ProtoBuf.ProtoMember(12, Name=@"buff_resist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.BuffResist> buff_resist { get { return _buff_resist; } }

    /// <summary>
    /// gain_step through endure are bare int lists under tags 13 to 18. Each entry carries only a
    /// number, with no paired value.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _gain_step = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(13, Name=@"gain_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> gain_step { get { return _gain_step; } }

    /// <summary>
    /// Tag 14, same int list shape as gain_step.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _lost_step = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(14, Name=@"lost_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lost_step { get { return _lost_step; } }

    /// <summary>
    /// Tag 15, same shape.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _gain_mana = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(15, Name=@"gain_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> gain_mana { get { return _gain_mana; } }

    /// <summary>
    /// Tag 16, same shape.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _lost_mana = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(16, Name=@"lost_mana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lost_mana { get { return _lost_mana; } }

    /// <summary>
    /// Tag 17, same shape.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _gain_turn = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(17, Name=@"gain_turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> gain_turn { get { return _gain_turn; } }

    /// <summary>
    /// Tag 18, the last of the bare int lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _endure = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(18, Name=@"endure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> endure { get { return _endure; } }

    /// <summary>
    /// Tag 19, the highest tag in Flutter. A new list needs a fresh number above the ones in use.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.RunePrefixTrigger> _rune_prefix_trigger = new global::System.Collections.Generic.List<pb.battle.RunePrefixTrigger>();
    [global::ProtoBuf.ProtoMember(19, Name=@"rune_prefix_trigger", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.RunePrefixTrigger> rune_prefix_trigger { get { return _rune_prefix_trigger; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The unit that set off a soul restrict and its position.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SoulRestrict")]
  public class SoulRestrict : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required unit id.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Required position, written even when 0.
    /// </summary>
    private int _position_number;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"position_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position_number { get { return _position_number; } set { _position_number = value; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A spell's board effect and the unit changes that follow it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpellMatrix")]
  public class SpellMatrix : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Optional nested board effect, null when absent.
    /// </summary>
    private pb.battle.MatrixEffect _matrix = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"matrix", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.MatrixEffect matrix { get { return _matrix; } set { _matrix = value; } }

    /// <summary>
    /// Optional. A SpellMatrix may carry a board effect, unit changes, both or neither, and each
    /// part must be checked for null on its own.
    /// </summary>
    private pb.battle.Flutter _flutter = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"flutter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.Flutter flutter { get { return _flutter; } set { _flutter = value; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One shot of a spell: its targets, the unit changes, and any summon, removal or rune prefix board effect.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpellShoot")]
  public class SpellShoot : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unit ids as bare ints under tag 1, in the order they were sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _effect_target = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"effect_target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> effect_target { get { return _effect_target; } }

    /// <summary>
    /// Optional, null when the shot changed no unit values.
    /// </summary>
    private pb.battle.Flutter _flutter = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"flutter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.Flutter flutter { get { return _flutter; } set { _flutter = value; } }

    /// <summary>
    /// Optional, null unless sent.
    /// </summary>
    private pb.battle.SoulRestrict _soul_restrict = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"soul_restrict", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.SoulRestrict soul_restrict { get { return _soul_restrict; } set { _soul_restrict = value; } }

    /// <summary>
    /// Full Unit messages, so a summoned unit arrives with its hp, max_hp, position and spells like
    /// any stage unit.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.Unit> _summon_unit = new global::System.Collections.Generic.List<pb.battle.Unit>();
    [global::ProtoBuf.ProtoMember(4, Name=@"summon_unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.Unit> summon_unit { get { return _summon_unit; } }

    /// <summary>
    /// Unit ids only, under tag 5.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _remove_unit = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"remove_unit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> remove_unit { get { return _remove_unit; } }

    /// <summary>
    /// A list of MatrixEffect, so one shot can carry several board effects. Each entry follows the
    /// effect_type rule of MatrixEffect.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.MatrixEffect> _rune_prefix_matrix = new global::System.Collections.Generic.List<pb.battle.MatrixEffect>();
    [global::ProtoBuf.ProtoMember(6, Name=@"rune_prefix_matrix", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.MatrixEffect> rune_prefix_matrix { get { return _rune_prefix_matrix; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One unit's cast.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpellCastInfo")]
  public class SpellCastInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required id of the casting unit.
    /// </summary>
    private int _caster_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"caster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int caster_id { get { return _caster_id; } set { _caster_id = value; } }

    /// <summary>
    /// Required spell id.
    /// </summary>
    private int _spell_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spell_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_id { get { return _spell_id; } set { _spell_id = value; } }

    /// <summary>
    /// Absent reads false. is_counterSpecified separates an explicit false from a flag that was not
    /// sent.
    /// </summary>
    private bool? _is_counter;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_counter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_counter { get { return _is_counter ?? default(bool); } set { _is_counter = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_counterSpecified { get { return _is_counter != null; } set { if (value == (_is_counter == null)) _is_counter = value ? this.is_counter : (bool?)null; } }
    private bool ShouldSerializeis_counter() { return is_counterSpecified; }
    private void Resetis_counter() { is_counterSpecified = false; }

    /// <summary>
    /// Optional nested SpellTarget, null when the cast had no manual target.
    /// </summary>
    private pb.battle.SpellTarget _manual_target = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"manual_target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.SpellTarget manual_target { get { return _manual_target; } set { _manual_target = value; } }

    /// <summary>
    /// Board effects of the cast, in order. The list is empty, never null, for a cast without any.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.SpellMatrix> _matrix = new global::System.Collections.Generic.List<pb.battle.SpellMatrix>();
    [global::ProtoBuf.ProtoMember(5, Name=@"matrix", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.SpellMatrix> matrix { get { return _matrix; } }

    /// <summary>
    /// Shots of the cast under tag 6, kept in the order they were read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.SpellShoot> _shoot = new global::System.Collections.Generic.List<pb.battle.SpellShoot>();
    [global::ProtoBuf.ProtoMember(6, Name=@"shoot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.SpellShoot> shoot { get { return _shoot; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The stack counts of a triggered spell, used in order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TriggerStack")]
  public class TriggerStack : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required caster id. Together with spell_id it names which triggered spell the counts belong
    /// to.
    /// </summary>
    private int _caster_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"caster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int caster_id { get { return _caster_id; } set { _caster_id = value; } }

    /// <summary>
    /// Required spell id.
    /// </summary>
    private int _spell_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spell_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_id { get { return _spell_id; } set { _spell_id = value; } }

    /// <summary>
    /// The serializer appends entries in read order, so index 0 is the first count sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _stack = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"stack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> stack { get { return _stack; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A spell cast with the joint attacks that go with it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpellCast")]
  public class SpellCast : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Optional. It starts null and stays null if the message does not carry it, so read it with a
    /// null check.
    /// </summary>
    private pb.battle.SpellCastInfo _main_cast = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"main_cast", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public pb.battle.SpellCastInfo main_cast { get { return _main_cast; } set { _main_cast = value; } }

    /// <summary>
    /// Further SpellCastInfo entries under tag 2. The list is empty, not null, when only main_cast
    /// was sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.SpellCastInfo> _other_cast = new global::System.Collections.Generic.List<pb.battle.SpellCastInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"other_cast", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.SpellCastInfo> other_cast { get { return _other_cast; } }

    /// <summary>
    /// TriggerStack entries under tag 3. Several can share a spell_id when they come from different
    /// casters.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.TriggerStack> _trigger_stack = new global::System.Collections.Generic.List<pb.battle.TriggerStack>();
    [global::ProtoBuf.ProtoMember(3, Name=@"trigger_stack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.TriggerStack> trigger_stack { get { return _trigger_stack; } }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Declares no fields. Any fields that arrive inside a Bubble go to its extension store and are
  /// written back unchanged.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Bubble")]
  public class Bubble : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A unit of a stage. For the player's own card card_id is set and its template, star, awakening, level and exp are read from the bag; the other fields describe monsters, rival and aid cards.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Unit")]
  public class Unit : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required unit id, the value every update, damage and value entry refers to.
    /// </summary>
    private int _unit_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unit_id { get { return _unit_id; } set { _unit_id = value; } }

    /// <summary>
    /// Required, so every unit states its side, even when false.
    /// </summary>
    private bool _is_ally;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_ally", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_ally { get { return _is_ally; } set { _is_ally = value; } }

    /// <summary>
    /// Required board position, written even when 0.
    /// </summary>
    private int _position_number;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"position_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position_number { get { return _position_number; } set { _position_number = value; } }

    /// <summary>
    /// Optional, reads 0 when absent. template_idSpecified shows whether a template was sent.
    /// </summary>
    private int? _template_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id { get { return _template_id ?? default(int); } set { _template_id = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool template_idSpecified { get { return _template_id != null; } set { if (value == (_template_id == null)) _template_id = value ? this.template_id : (int?)null; } }
    private bool ShouldSerializetemplate_id() { return template_idSpecified; }
    private void Resettemplate_id() { template_idSpecified = false; }

    /// <summary>
    /// Optional, reads 0 when absent.
    /// </summary>
    private int? _star;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star { get { return _star ?? default(int); } set { _star = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool starSpecified { get { return _star != null; } set { if (value == (_star == null)) _star = value ? this.star : (int?)null; } }
    private bool ShouldSerializestar() { return starSpecified; }
    private void Resetstar() { starSpecified = false; }

    /// <summary>
    /// Optional, reads false when absent. Only awakenedSpecified tells absent from an explicit
    /// false.
    /// </summary>
    private bool? _awakened;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool awakened { get { return _awakened ?? default(bool); } set { _awakened = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool awakenedSpecified { get { return _awakened != null; } set { if (value == (_awakened == null)) _awakened = value ? this.awakened : (bool?)null; } }
    private bool ShouldSerializeawakened() { return awakenedSpecified; }
    private void Resetawakened() { awakenedSpecified = false; }

    /// <summary>
    /// Optional, reads 0 when absent.
    /// </summary>
    private int? _level;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level { get { return _level ?? default(int); } set { _level = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? this.level : (int?)null; } }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }

    /// <summary>
    /// Required, unlike the optional fields around it, so every unit carries its current hp.
    /// </summary>
    private int _hp;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp { get { return _hp; } set { _hp = value; } }

    /// <summary>
    /// Required, like hp.
    /// </summary>
    private int _max_hp;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"max_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_hp { get { return _max_hp; } set { _max_hp = value; } }

    /// <summary>
    /// UnitSpell entries under tag 10. The list is empty rather than null for a unit without
    /// spells.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.UnitSpell> _spell = new global::System.Collections.Generic.List<pb.battle.UnitSpell>();
    [global::ProtoBuf.ProtoMember(10, Name=@"spell", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.UnitSpell> spell { get { return _spell; } }

    /// <summary>
    /// Optional, reads 0 when absent. card_idSpecified, not a non-zero value, is the reliable test
    /// for whether card_id was sent.
    /// </summary>
    private int? _card_id;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id { get { return _card_id ?? default(int); } set { _card_id = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool card_idSpecified { get { return _card_id != null; } set { if (value == (_card_id == null)) _card_id = value ? this.card_id : (int?)null; } }
    private bool ShouldSerializecard_id() { return card_idSpecified; }
    private void Resetcard_id() { card_idSpecified = false; }

    /// <summary>
    /// Optional, reads false when absent, so only is_aidSpecified shows whether the flag was sent.
    /// </summary>
    private bool? _is_aid;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"is_aid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_aid { get { return _is_aid ?? default(bool); } set { _is_aid = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_aidSpecified { get { return _is_aid != null; } set { if (value == (_is_aid == null)) _is_aid = value ? this.is_aid : (bool?)null; } }
    private bool ShouldSerializeis_aid() { return is_aidSpecified; }
    private void Resetis_aid() { is_aidSpecified = false; }

    /// <summary>
    /// Optional, reads 0 when absent. expSpecified shows whether it was sent.
    /// </summary>
    private int? _exp;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp { get { return _exp ?? default(int); } set { _exp = value; } }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool expSpecified { get { return _exp != null; } set { if (value == (_exp == null)) _exp = value ? this.exp : (int?)null; } }
    private bool ShouldSerializeexp() { return expSpecified; }
    private void Resetexp() { expSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
