/*
 * Defines the protobuf-net contract for one battle step. A step is built from optional
 * sub-messages (stage start and end, turn start, battle end, gem exchange, spell cast, bubble,
 * flutter), optional scalars, several repeated lists and a required sequence number. Message-typed
 * members use plain backing fields, where null means absent. Optional scalars use nullable backing
 * fields plus a Specified property and ShouldSerialize/Reset methods, which protobuf-net checks to
 * decide whether to write them. Repeated members are read-only lists that deserialization fills in
 * place. Wire tags, not declaration order, identify each member.
 */
namespace pb.battle
{
  /// <summary>
  /// The contract name sets the message name protobuf-net reports for this type; Serializable
  /// additionally permits .NET binary serialization of the same object.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="ActionData")]
  [global::System.Serializable]
  public class ActionData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null in any of these message-typed fields means the member is absent, and an absent member
    /// is left out of the encoded message.
    /// </summary>
    private pb.battle.StageStart _stage_start;
    private pb.battle.StageEnd _stage_end;
    private pb.battle.TurnStart _turn_start;
    /// <summary>
    /// Nullable so an unset flag can be told apart from an explicit false; the same holds for the
    /// other nullable fields below.
    /// </summary>
    private bool? _turn_end;
    private pb.battle.BattleEnd _battle_end;
    private pb.battle.ExchangeGem _exchange;
    private pb.battle.SpellCast _cast;
    private bool? _instruction_all;
    private int? _instruction_spell_id;
    private pb.battle.Bubble _bubble;
    /// <summary>
    /// A plain int because the member is required and has no "unset" state.
    /// </summary>
    private int _number;
    /// <summary>
    /// Holds fields from the wire that have no member here, so they survive a read-then-write round
    /// trip; it stays null until first requested with createIfMissing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    public ActionData() {}

    /// <summary>
    /// Reading returns null when the member was not received, because default of a class type is
    /// null; assigning null removes the member from the next write.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="stage_start", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.StageStart))]
    public pb.battle.StageStart stage_start
    {
      get { return _stage_start ?? default(pb.battle.StageStart); }
      set { _stage_start = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="stage_end", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.StageEnd))]
    public pb.battle.StageEnd stage_end
    {
      get { return _stage_end ?? default(pb.battle.StageEnd); }
      set { _stage_end = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="turn_start", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.TurnStart))]
    public pb.battle.TurnStart turn_start
    {
      get { return _turn_start ?? default(pb.battle.TurnStart); }
      set { _turn_start = value; }
    }

    /// <summary>
    /// Reads false both when unset and when sent as false; use turn_endSpecified to tell the two
    /// apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="turn_end", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public bool turn_end
    {
      get { return _turn_end ?? default(bool); }
      set { _turn_end = value; }
    }
    /// <summary>
    /// XmlIgnore and Browsable(false) keep this presence flag out of XML serialization and property
    /// grids, so it only drives protobuf-net.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool turn_endSpecified
    {
      get { return _turn_end != null; }
      set
      {
        // It only acts when the request changes presence. On a fresh object, turn_endSpecified =
        // true stores an explicit false, so false is then written. Setting it to false on a set
        // field nulls it, and repeated calls with the same value do nothing.
        if (value == (_turn_end == null))
          _turn_end = value ? this.turn_end : (bool?)null;
      }
    }
    /// <summary>
    /// protobuf-net calls ShouldSerializeX to decide whether to write member X; ResetX returns the
    /// member to unset.
    /// </summary>
    private bool ShouldSerializeturn_end() { return turn_endSpecified; }
    private void Resetturn_end() { turn_endSpecified = false; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="battle_end", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.BattleEnd))]
    public pb.battle.BattleEnd battle_end
    {
      get { return _battle_end ?? default(pb.battle.BattleEnd); }
      set { _battle_end = value; }
    }

    /// <summary>
    /// Read-only and never null: deserialization appends to it and callers change it with Add or
    /// Clear. TwosComplement writes each MANA value as a plain varint, and an empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<commdef.MANA> _matrix_verify = new global::System.Collections.Generic.List<commdef.MANA>();
    [global::ProtoBuf.ProtoMember(6, Name="matrix_verify", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<commdef.MANA> matrix_verify
    {
      get { return _matrix_verify; }
    }

    private readonly global::System.Collections.Generic.List<commdef.MANA> _mana_reset = new global::System.Collections.Generic.List<commdef.MANA>();
    [global::ProtoBuf.ProtoMember(7, Name="mana_reset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<commdef.MANA> mana_reset
    {
      get { return _mana_reset; }
    }

    private readonly global::System.Collections.Generic.List<commdef.MANA> _fill = new global::System.Collections.Generic.List<commdef.MANA>();
    [global::ProtoBuf.ProtoMember(8, Name="fill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<commdef.MANA> fill
    {
      get { return _fill; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="exchange", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.ExchangeGem))]
    public pb.battle.ExchangeGem exchange
    {
      get { return _exchange ?? default(pb.battle.ExchangeGem); }
      set { _exchange = value; }
    }

    /// <summary>
    /// Entries keep their wire order; each MatchGem is encoded as a nested message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.MatchGem> _match = new global::System.Collections.Generic.List<pb.battle.MatchGem>();
    [global::ProtoBuf.ProtoMember(10, Name="match", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.MatchGem> match
    {
      get { return _match; }
    }

    private readonly global::System.Collections.Generic.List<pb.battle.MatrixEffect> _prefix_matrix = new global::System.Collections.Generic.List<pb.battle.MatrixEffect>();
    [global::ProtoBuf.ProtoMember(11, Name="prefix_matrix", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.MatrixEffect> prefix_matrix
    {
      get { return _prefix_matrix; }
    }

    /// <summary>
    /// Null when no spell was cast in this step.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="cast", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.SpellCast))]
    public pb.battle.SpellCast cast
    {
      get { return _cast ?? default(pb.battle.SpellCast); }
      set { _cast = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="instruction_all", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public bool instruction_all
    {
      // As with turn_end, an unset value reads as false, so check instruction_allSpecified when
      // presence matters.
      get { return _instruction_all ?? default(bool); }
      set { _instruction_all = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool instruction_allSpecified
    {
      get { return _instruction_all != null; }
      set
      {
        if (value == (_instruction_all == null))
          _instruction_all = value ? this.instruction_all : (bool?)null;
      }
    }
    private bool ShouldSerializeinstruction_all() { return instruction_allSpecified; }
    private void Resetinstruction_all() { instruction_allSpecified = false; }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="instruction_spell_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int instruction_spell_id
    {
      // An unset id reads as 0, so 0 is only meaningful when instruction_spell_idSpecified is
      // true.
      get { return _instruction_spell_id ?? default(int); }
      set { _instruction_spell_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool instruction_spell_idSpecified
    {
      get { return _instruction_spell_id != null; }
      set
      {
        if (value == (_instruction_spell_id == null))
          _instruction_spell_id = value ? this.instruction_spell_id : (int?)null;
      }
    }
    private bool ShouldSerializeinstruction_spell_id() { return instruction_spell_idSpecified; }
    private void Resetinstruction_spell_id() { instruction_spell_idSpecified = false; }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="bubble", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.Bubble))]
    public pb.battle.Bubble bubble
    {
      get { return _bubble ?? default(pb.battle.Bubble); }
      set { _bubble = value; }
    }

    /// <summary>
    /// Plain int ids, one varint per entry; negative ids would each take ten bytes under
    /// TwosComplement.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _soul_restrict_released_units = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(16, Name="soul_restrict_released_units", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> soul_restrict_released_units
    {
      get { return _soul_restrict_released_units; }
    }

    /// <summary>
    /// Unit changes outside a spell cast, such as poison at a turn start.
    /// </summary>
    private pb.battle.Flutter _flutter;
    /// <summary>
    /// Tag 18 is declared before number's tag 17. A new member needs a tag not already used by this
    /// contract, whatever its place in the class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="flutter", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(pb.battle.Flutter))]
    public pb.battle.Flutter flutter
    {
      get { return _flutter ?? default(pb.battle.Flutter); }
      set { _flutter = value; }
    }

    /// <summary>
    /// Required, so it is written even when 0; unlike the optional scalars it has no Specified
    /// flag, and a 0 cannot be told from a value never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name="number", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }
    /// <summary>
    /// Returns the stored extension data, creating it only when createIfMissing is true; with false
    /// and nothing stored, it yields null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
