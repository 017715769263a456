/*
 * Declares the protobuf-net message contracts for the battle code: card stats and spells, owned
 * and borrowed cards, item counts, formation slots, arena records, best clear times, summon lists
 * and chapter and dungeon progress. Each class is a plain data holder whose properties map to
 * numbered protobuf fields through ProtoMember attributes, and the wire format depends on those
 * numbers, not on property names or declaration order. Card and AidCard nest CardAttr, CardSpells
 * and a list of Rune messages, so serializing a card walks into those child messages. Most scalar
 * fields are required and sit in plain backing fields, while FormationInfo and DungeonProgress
 * keep optional fields in nullable backing fields with Specified, ShouldSerialize and Reset
 * members that tell the serializer whether a value is present. Every class implements IExtensible
 * so fields it does not know, met while reading, are kept and written back out.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace pb.common {
  /// <summary>
  /// Nine required int32 stats for one card; Card and AidCard each hold two of these (base and
  /// extra) as nested messages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardAttr")]
  public class CardAttr : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Backing fields start at 0, so an instance that was created but never filled still writes all
    /// nine required fields as zeros.
    /// </summary>
    private int _hp;
    private int _attack;
    private int _defense;
    private int _speed;
    private int _crit_rate;
    private int _crit_damage;
    private int _resistance;
    private int _accuracy;
    private int _magic_find_rate;
    /// <summary>
    /// Holds fields read from the wire whose tag numbers this class does not declare, so a newer
    /// sender's extra data survives a read-then-write round trip; stays null until the protobuf-net
    /// helper asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// TwosComplement means a plain varint; a negative value is sign-extended and so takes ten
    /// bytes on the wire, unlike ZigZag encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attack
    {
      get { return _attack; }
      set { _attack = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"defense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int defense
    {
      get { return _defense; }
      set { _defense = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int speed
    {
      get { return _speed; }
      set { _speed = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"crit_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int crit_rate
    {
      get { return _crit_rate; }
      set { _crit_rate = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"crit_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int crit_damage
    {
      get { return _crit_damage; }
      set { _crit_damage = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"resistance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resistance
    {
      get { return _resistance; }
      set { _resistance = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"accuracy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int accuracy
    {
      get { return _accuracy; }
      set { _accuracy = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"magic_find_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int magic_find_rate
    {
      get { return _magic_find_rate; }
      set { _magic_find_rate = value; }
    }
    /// <summary>
    /// Explicit IExtensible member that protobuf-net calls to store or fetch unknown fields; with
    /// createIfMissing false it can return null when nothing was ever stored, and with true the
    /// helper creates the object and saves it through the ref argument.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Three required int32 spell levels; the three fields are independent slots with tags 1 to 3,
  /// and nothing here limits their range.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardSpells")]
  public class CardSpells : global::ProtoBuf.IExtensible {
    private int _spell_level_1;
    private int _spell_level_2;
    private int _spell_level_3;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spell_level_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_level_1
    {
      get { return _spell_level_1; }
      set { _spell_level_1 = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spell_level_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_level_2
    {
      get { return _spell_level_2; }
      set { _spell_level_2 = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"spell_level_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_level_3
    {
      get { return _spell_level_3; }
      set { _spell_level_3 = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// A card the player owns, with its own id, template reference, progression values, two CardAttr
  /// blocks, spell levels and attached runes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Card")]
  public class Card : global::ProtoBuf.IExtensible {
    private int _id;
    private int _template_id;
    private int _star;
    private bool _awakened;
    private int _level;
    private int _exp;
    private bool _locked;
    /// <summary>
    /// Nested message fields start null; they only hold a value once a caller assigns one or the
    /// deserializer reads tag 8, 9 or 10.
    /// </summary>
    private CardAttr _base_attr;
    private CardAttr _extra_attr;
    private CardSpells _spells;
    /// <summary>
    /// Created once and exposed without a setter, so the deserializer adds read items into this
    /// same list; reading into an already filled instance appends rather than replaces.
    /// </summary>
    private readonly List<Rune> _rune = new List<Rune>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool awakened
    {
      get { return _awakened; }
      set { _awakened = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"locked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool locked
    {
      get { return _locked; }
      set { _locked = value; }
    }
    /// <summary>
    /// DataFormat.Default on a message-typed member writes it as a length-prefixed nested message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"base_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CardAttr base_attr
    {
      get { return _base_attr; }
      set { _base_attr = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"extra_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CardAttr extra_attr
    {
      get { return _extra_attr; }
      set { _extra_attr = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"spells", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CardSpells spells
    {
      get { return _spells; }
      set { _spells = value; }
    }
    /// <summary>
    /// Repeated field with no IsRequired, so an empty list writes nothing and a missing tag 11
    /// leaves the list empty, never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Rune> rune
    {
      get { return _rune; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// A card lent by another user; it repeats Card's stat and spell layout but drops id, exp and
  /// locked and adds owner fields, so shared names sit on different tags than in Card (level is 5
  /// in Card, 8 here; rune is 11 in Card, 12 here) and the two messages cannot be read as each
  /// other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AidCard")]
  public class AidCard : global::ProtoBuf.IExtensible {
    private bool _used_today;
    /// <summary>
    /// Stored as long and written as an int64 varint, wider than the int ids used by Card.
    /// </summary>
    private long _user_id;
    private string _user_name;
    private int _user_level;
    private int _template_id;
    private int _star;
    private bool _awakened;
    private int _level;
    private CardAttr _base_attr;
    private CardAttr _extra_attr;
    private CardSpells _spells;
    private readonly List<Rune> _rune = new List<Rune>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"used_today", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool used_today
    {
      get { return _used_today; }
      set { _used_today = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    /// <summary>
    /// Strings are written as length-prefixed UTF-8; as a required reference field its value starts
    /// null until assigned or read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string user_name
    {
      get { return _user_name; }
      set { _user_name = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"user_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int user_level
    {
      get { return _user_level; }
      set { _user_level = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"awakened", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool awakened
    {
      get { return _awakened; }
      set { _awakened = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"base_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CardAttr base_attr
    {
      get { return _base_attr; }
      set { _base_attr = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"extra_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CardAttr extra_attr
    {
      get { return _extra_attr; }
      set { _extra_attr = value; }
    }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"spells", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CardSpells spells
    {
      get { return _spells; }
      set { _spells = value; }
    }
    /// <summary>
    /// Same get-only, append-on-read list behaviour as Card.rune, but under tag 12.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, Name=@"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Rune> rune
    {
      get { return _rune; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A count of one scroll kind; the kind is a commdef enum written by its integer value as a
  /// varint.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ScrollInfo")]
  public class ScrollInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The enum is stored as its underlying number on the wire, so a value not defined in
    /// SCROLL_TYPE can still come back as a cast number.
    /// </summary>
    private commdef.SCROLL_TYPE _type;
    private int _number;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.SCROLL_TYPE type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A quantity keyed by card template id; both fields are required int32 varints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PieceInfo")]
  public class PieceInfo : global::ProtoBuf.IExtensible {
    private int _template_id;
    private int _number;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A quantity keyed by two commdef enums, material type and level, so one record stands for one
  /// type and level pair.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EssenceInfo")]
  public class EssenceInfo : global::ProtoBuf.IExtensible {
    private commdef.AWAKEN_MATERIAL _type;
    private commdef.ESSENCE_LEVEL _level;
    private int _number;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.AWAKEN_MATERIAL type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.ESSENCE_LEVEL level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A count keyed by card template id, the same shape as PieceInfo under a different message name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SecretTicket")]
  public class SecretTicket : global::ProtoBuf.IExtensible {
    private int _card_template;
    private int _count;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_template", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_template
    {
      get { return _card_template; }
      set { _card_template = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// One slot of a formation: the position is always present, and the other three fields are
  /// optional so a slot can name an owned card, a borrowed one or neither.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FormationInfo")]
  public class FormationInfo : global::ProtoBuf.IExtensible {
    private int _position_number;
    /// <summary>
    /// Nullable backing fields are how presence is tracked: null means the field was never set or
    /// read, which is distinct from a stored false or 0.
    /// </summary>
    private bool? _is_aid;
    private int? _card_id;
    private long? _aid_user_id;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"position_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position_number
    {
      get { return _position_number; }
      set { _position_number = value; }
    }

    /// <summary>
    /// The getter turns an absent value into false, so callers that must tell "absent" from "false"
    /// have to check is_aidSpecified instead.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_aid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_aid
    {
      get { return _is_aid ?? false; }
      set { _is_aid = value; }
    }
    /// <summary>
    /// XmlIgnore keeps this flag out of XmlSerializer output and Browsable(false) hides it from
    /// designer property grids; it exists for presence checks only.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_aidSpecified
    {
      get { return _is_aid != null; }
      // The setter acts only when the request changes presence. Example: while _is_aid is null,
      // setting true makes value equal to (null == null), so _is_aid becomes the getter's false;
      // setting false while it holds a value nulls it; setting true on a present value or false on
      // an absent one leaves it untouched.
      set { if (value == (_is_aid == null)) _is_aid = value ? this.is_aid : (bool?)null; }
    }
    /// <summary>
    /// protobuf-net follows the ShouldSerializeX pattern, so this field is written only when a
    /// value is present; assigning is_aid = false still marks it present and gets written.
    /// </summary>
    private bool ShouldSerializeis_aid() { return is_aidSpecified; }
    /// <summary>
    /// Reset follows the ComponentModel ResetX pattern and clears the value back to absent through
    /// the Specified setter.
    /// </summary>
    private void Resetis_aid() { is_aidSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id
    {
      // Absent reads as 0, so a card id of 0 and a missing card id look the same here; assigning 0
      // marks the field present and it is then written.
      get { return _card_id ?? default(int); }
      set { _card_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool card_idSpecified
    {
      get { return _card_id != null; }
      // Same presence rule as is_aidSpecified: turning it on while absent stores 0, turning it off
      // discards the stored id.
      set { if (value == (_card_id == null)) _card_id = value ? this.card_id : (int?)null; }
    }
    private bool ShouldSerializecard_id() { return card_idSpecified; }
    private void Resetcard_id() { card_idSpecified = false; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"aid_user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long aid_user_id
    {
      // Absent reads as 0L; the field is int64 like AidCard.user_id, while card_id is int32.
      get { return _aid_user_id ?? default(long); }
      set { _aid_user_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool aid_user_idSpecified
    {
      get { return _aid_user_id != null; }
      set { if (value == (_aid_user_id == null)) _aid_user_id = value ? this.aid_user_id : (long?)null; }
    }
    private bool ShouldSerializeaid_user_id() { return aid_user_idSpecified; }
    private void Resetaid_user_id() { aid_user_idSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// An arena opponent record with an id, a refresh timestamp and two flags, all required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArenaNpc")]
  public class ArenaNpc : global::ProtoBuf.IExtensible {
    private int _id;
    /// <summary>
    /// A long timestamp; the unit and epoch are not fixed by this class, only that it is carried as
    /// an int64 varint.
    /// </summary>
    private long _refresh_utc;
    private bool _ready;
    private bool _locked;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"refresh_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long refresh_utc
    {
      get { return _refresh_utc; }
      set { _refresh_utc = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ready", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool ready
    {
      get { return _ready; }
      set { _ready = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"locked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool locked
    {
      get { return _locked; }
      set { _locked = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Per-player arena standing: the level enum, rank, points and four counters; nothing here ties
  /// the victory counts to the totals, so keeping victories at or below totals is up to whoever
  /// fills it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArenaHistory")]
  public class ArenaHistory : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Enum written by its integer value, like the other commdef fields in this file.
    /// </summary>
    private commdef.ARENA_LEVEL _arena_level;
    private int _rank;
    private int _arena_point;
    private int _duel_victory_count;
    private int _total_duel_count;
    private int _defense_victory_count;
    private int _total_defense_count;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"arena_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.ARENA_LEVEL arena_level
    {
      get { return _arena_level; }
      set { _arena_level = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"arena_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int arena_point
    {
      get { return _arena_point; }
      set { _arena_point = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"duel_victory_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int duel_victory_count
    {
      get { return _duel_victory_count; }
      set { _duel_victory_count = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"total_duel_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_duel_count
    {
      get { return _total_duel_count; }
      set { _total_duel_count = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"defense_victory_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int defense_victory_count
    {
      get { return _defense_victory_count; }
      set { _defense_victory_count = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"total_defense_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_defense_count
    {
      get { return _total_defense_count; }
      set { _total_defense_count = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Best clear time for one battle id; the second field carries the time as an int32.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleBestTime")]
  public class BattleBestTime : global::ProtoBuf.IExtensible {
    private int _battle_id;
    private int _second;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battle_id
    {
      get { return _battle_id; }
      set { _battle_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Best clear time keyed by both card template id and level, so the same template at two levels
  /// gives two records.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SecretBestTime")]
  public class SecretBestTime : global::ProtoBuf.IExtensible {
    private int _card_template_id;
    private int _level;
    private int _second;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_template_id
    {
      get { return _card_template_id; }
      set { _card_template_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A list of card ids paired with one expiry timestamp; the list is repeated tag 1 and the expiry
  /// is required tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StoneSummonList")]
  public class StoneSummonList : global::ProtoBuf.IExtensible {
    private long _expire_utc;
    /// <summary>
    /// Readonly and initialised at construction, so card_id is never null and deserialization
    /// appends into it.
    /// </summary>
    private readonly List<global::System.Int32> _card_id = new List<int>();
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// No IsPacked option is set, so each id is written with its own tag and varint rather than as
    /// one packed block; an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> card_id
    {
      get { return _card_id; }
    }

    /// <summary>
    /// Declared after the list but tagged 2; the wire order follows the field numbers, not the
    /// source order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"expire_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long expire_utc
    {
      get { return _expire_utc; }
      set { _expire_utc = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Progress within one chapter at one difficulty; chapter id and difficulty together name the
  /// record and progress is a plain int32.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChapterProgress")]
  public class ChapterProgress : global::ProtoBuf.IExtensible {
    private int _chapter_id;
    private commdef.DIFFICULTY _difficulty;
    private int _progress;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chapter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter_id
    {
      get { return _chapter_id; }
      set { _chapter_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"difficulty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.DIFFICULTY difficulty
    {
      get { return _difficulty; }
      set { _difficulty = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Progress for one dungeon type, with an expiry time that may be left out.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DungeonProgress")]
  public class DungeonProgress : global::ProtoBuf.IExtensible {
    private commdef.DUNGEON_TYPE _dungeon_type;
    private int _progress;
    /// <summary>
    /// Nullable so a record can carry no expiry at all; the required fields above use plain backing
    /// fields instead.
    /// </summary>
    private long? _expired_utc;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeon_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public commdef.DUNGEON_TYPE dungeon_type
    {
      get { return _dungeon_type; }
      set { _dungeon_type = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }

    /// <summary>
    /// Absent reads as 0L, so callers that treat 0 as a real time must check expired_utcSpecified
    /// to tell it from "no expiry".
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expired_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long expired_utc
    {
      get { return _expired_utc ?? default(long); }
      set { _expired_utc = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool expired_utcSpecified
    {
      get { return _expired_utc != null; }
      // Same presence-toggle rule as FormationInfo: setting true while absent stores 0, setting
      // false clears it, other requests do nothing.
      set { if (value == (_expired_utc == null)) _expired_utc = value ? this.expired_utc : (long?)null; }
    }
    /// <summary>
    /// Makes protobuf-net skip tag 3 when no expiry is set, so a record written without one reads
    /// back with expired_utcSpecified false.
    /// </summary>
    private bool ShouldSerializeexpired_utc() { return expired_utcSpecified; }
    private void Resetexpired_utc() { expired_utcSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
