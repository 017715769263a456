/*
 * Defines card messages. PowerupAttrInfo is a record of six required ints. C_POWER_UP and C_EVOLVE
 * each name one card plus a list of material card ids. S_POWER_UP returns an ERROR_CODE together
 * with optional card id, before and after attribute records, and before and after spell sets, so a
 * caller can compare the two states. Every type keeps unknown wire fields in its extension object.
 */
namespace pb.card
{
  /// <summary>
  /// All six members are required, so each is written even when it is 0, and no presence flags
  /// exist.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PowerupAttrInfo")]
  [global::System.Serializable]
  public class PowerupAttrInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Plain ints with no range checks here; each value is encoded as a varint, and negative values
    /// take ten bytes.
    /// </summary>
    private int _star;
    private int _level;
    private int _exp;
    private int _hp;
    private int _attack;
    private int _defense;
    private global::ProtoBuf.IExtension extensionObject;
    
    public PowerupAttrInfo() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="star", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="level", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="exp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="hp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp
    {
      get { return _hp; }
      set { _hp = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="attack", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int attack
    {
      get { return _attack; }
      set { _attack = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="defense", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int defense
    {
      get { return _defense; }
      set { _defense = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// card_id is the card the request names; material_card_id lists other card ids.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="C_POWER_UP")]
  [global::System.Serializable]
  public class C_POWER_UP : global::ProtoBuf.IExtensible
  {
    private int _card_id;
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_POWER_UP() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="card_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id
    {
      get { return _card_id; }
      set { _card_id = value; }
    }
    
    /// <summary>
    /// Read-only and never null; fill it with Add, and an empty list writes nothing to the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _material_card_id = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name="material_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> material_card_id
    {
      get { return _material_card_id; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name="S_POWER_UP")]
  [global::System.Serializable]
  public class S_POWER_UP : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// OK is 0, so a newly built S_POWER_UP reads OK until error_code is set.
    /// </summary>
    private pb.card.S_POWER_UP.ERROR_CODE _error_code;
    /// <summary>
    /// Nullable so a response can leave out the card id, which then reads as 0.
    /// </summary>
    private int? _card_id;
    private pb.card.PowerupAttrInfo _attr_before;
    private pb.card.PowerupAttrInfo _attr_after;
    private pb.common.CardSpells _spell_before;
    private pb.common.CardSpells _spell_after;
    private global::ProtoBuf.IExtension extensionObject;
    
    public S_POWER_UP() {}

    /// <summary>
    /// Each value travels as its number; renumbering a member would change how existing messages
    /// are read.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="ERROR_CODE")]
    public enum ERROR_CODE
    {
      
      [global::ProtoBuf.ProtoEnum(Name="OK", Value=0)]
      OK = 0,
            
      [global::ProtoBuf.ProtoEnum(Name="NO_CARD", Value=1)]
      NO_CARD = 1,
            
      [global::ProtoBuf.ProtoEnum(Name="NOT_ENOUGH_GOLD", Value=2)]
      NOT_ENOUGH_GOLD = 2,
            
      [global::ProtoBuf.ProtoEnum(Name="NOT_ENOUGH_MATERIAL", Value=3)]
      NOT_ENOUGH_MATERIAL = 3,
            
      [global::ProtoBuf.ProtoEnum(Name="CANT_BE_MAIN_CARD", Value=4)]
      CANT_BE_MAIN_CARD = 4,
            
      [global::ProtoBuf.ProtoEnum(Name="CARD_IN_ARENA_DEFENSE", Value=5)]
      CARD_IN_ARENA_DEFENSE = 5,
            
      [global::ProtoBuf.ProtoEnum(Name="CARD_LOCKED", Value=6)]
      CARD_LOCKED = 6,
            
      [global::ProtoBuf.ProtoEnum(Name="FULL_LEVEL_AND_SPELL", Value=7)]
      FULL_LEVEL_AND_SPELL = 7
    }
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error_code", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public pb.card.S_POWER_UP.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="card_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id
    {
      get { return _card_id ?? default(int); }
      set { _card_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool card_idSpecified
    {
      get { return _card_id != null; }
      set
      {
        // Setting card_idSpecified to true while unset stores an explicit 0; setting it to false
        // clears it.
        if (value == (_card_id == null))
          _card_id = value ? this.card_id : (int?)null;
      }
    }
    private bool ShouldSerializecard_id() { return card_idSpecified; }
    private void Resetcard_id() { card_idSpecified = false; }

    /// <summary>
    /// attr_before and attr_after are separate nested messages that read null when absent, so check
    /// each one before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="attr_before", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.card.PowerupAttrInfo))]
    public pb.card.PowerupAttrInfo attr_before
    {
      get { return _attr_before ?? default(pb.card.PowerupAttrInfo); }
      set { _attr_before = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="attr_after", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.card.PowerupAttrInfo))]
    public pb.card.PowerupAttrInfo attr_after
    {
      get { return _attr_after ?? default(pb.card.PowerupAttrInfo); }
      set { _attr_after = value; }
    }

    /// <summary>
    /// spell_before and spell_after use the CardSpells type from the pb.common namespace; each is
    /// null when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="spell_before", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.common.CardSpells))]
    public pb.common.CardSpells spell_before
    {
      get { return _spell_before ?? default(pb.common.CardSpells); }
      set { _spell_before = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="spell_after", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.common.CardSpells))]
    public pb.common.CardSpells spell_after
    {
      get { return _spell_after ?? default(pb.common.CardSpells); }
      set { _spell_after = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same shape and tags as C_POWER_UP; the two differ only in their contract name.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="C_EVOLVE")]
  [global::System.Serializable]
  public class C_EVOLVE : global::ProtoBuf.IExtensible
  {
    private int _card_id;
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_EVOLVE() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="card_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int card_id
    {
      get { return _card_id; }
      set { _card_id = value; }
    }
    
    /// <summary>
    /// Read-only list that reading appends to; clear it before reusing a C_EVOLVE object, or old
    /// ids remain.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _material_card_id = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name="material_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> material_card_id
    {
      get { return _material_card_id; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
