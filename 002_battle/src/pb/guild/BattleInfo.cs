/*
 * A protobuf-net message contract for a guild battle's state: whether the own guild joined, its
 * remaining attacks, the opponent guild's id, name and score, two HP rates, start and end times,
 * and a list of buildings. Field 2 is the only optional field, and it uses a nullable backing
 * field with Specified, ShouldSerialize and Reset members so the serializer writes it only when it
 * has been set. An extension object keeps fields that match no member.
 */
namespace pb.guild {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleInfo")]
  public class BattleInfo : global::ProtoBuf.IExtensible
  {
    private bool _self_joined_battle;
    /// <summary>
    /// Nullable so that "not sent" is kept apart from a sent zero.
    /// </summary>
    private int? _self_remain_attack_num;
    private long _opponent_guild_id;
    private string _opponent_guild_name;
    private int _opponent_guild_score;
    private int _hp_rate_victory;
    private int _hp_rate_current;
    private long _start_utc;
    private long _end_utc;
    /// <summary>
    /// Created once and never replaced; there is no setter, so deserialization and callers fill
    /// this same instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.guild.Building> _building = new global::System.Collections.Generic.List<pb.guild.Building>();
    /// <summary>
    /// IsRequired means the serializer writes this member even when it holds its default value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"self_joined_battle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool self_joined_battle
    {
      get { return _self_joined_battle; }
      set { _self_joined_battle = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"self_remain_attack_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int self_remain_attack_num
    {
      // Gives 0 when the field is unset, so callers must read self_remain_attack_numSpecified to
      // tell absence from zero.
      get { return _self_remain_attack_num ?? default(int); }
      set { _self_remain_attack_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool self_remain_attack_numSpecified
    {
      get { return _self_remain_attack_num != null; }
      set
      {
        // Acts only when the requested state differs from the current one. Setting true on an
        // unset field stores the getter's 0. Setting false on a set field clears it to null.
        // Setting true on a field that is already set changes nothing.
        if (value == (_self_remain_attack_num == null))
          _self_remain_attack_num = value ? self_remain_attack_num : (int?)null;
      }
    }
    /// <summary>
    /// protobuf-net finds this method and Reset below by their names; the field is written only
    /// while it is set.
    /// </summary>
    private bool ShouldSerializeself_remain_attack_num() => self_remain_attack_numSpecified;
    private void Resetself_remain_attack_num() => self_remain_attack_numSpecified = false;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"opponent_guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long opponent_guild_id
    {
      get { return _opponent_guild_id; }
      set { _opponent_guild_id = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"opponent_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string opponent_guild_name
    {
      get { return _opponent_guild_name; }
      set { _opponent_guild_name = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"opponent_guild_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int opponent_guild_score
    {
      get { return _opponent_guild_score; }
      set { _opponent_guild_score = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"hp_rate_victory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp_rate_victory
    {
      get { return _hp_rate_victory; }
      set { _hp_rate_victory = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"hp_rate_current", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp_rate_current
    {
      get { return _hp_rate_current; }
      set { _hp_rate_current = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"start_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long start_utc
    {
      get { return _start_utc; }
      set { _start_utc = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"end_utc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long end_utc
    {
      get { return _end_utc; }
      set { _end_utc = value; }
    }
    /// <summary>
    /// A repeated field: each Building in the list is written as its own field-10 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"building", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.guild.Building> building
    {
      get { return _building; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Creates the extension store only when createIfMissing is true, so a message with no unknown
    /// fields carries none.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
