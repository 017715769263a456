/*
 * Message contracts for quest and achievement rewards and progress, each a protobuf-net class
 * whose ProtoMember attributes fix its field numbers and encodings. A reward request carries one
 * id. Its reply carries an ERROR_CODE as field 1 and the same id again as field 2. Update and
 * reset messages carry lists of common quest, achievement or evolve reward records. Every class
 * keeps an extension object, so fields it does not declare are kept through a decode and
 * re-encode.
 */
namespace pb.quest
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_QUEST_GET_REWARD")]
  public class C_QUEST_GET_REWARD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required with TwosComplement, so the id is always written as a plain varint, even when it is
    /// 0. A negative id would take ten bytes on the wire.
    /// </summary>
    private int _quest_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quest_id
    {
      get { return _quest_id; }
      set { _quest_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this to store fields that the class does not declare. The storage in
    /// extensionObject is created only when createIfMissing is true, so a message with no unknown
    /// fields allocates nothing.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUEST_GET_REWARD")]
  public class S_QUEST_GET_REWARD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each reply nests its own ERROR_CODE type. Value 1 means NOT_READY here but means other
    /// things in other replies, so compare only against this nested type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_READY", Value=1)]
      NOT_READY = 1,
    }

    private ERROR_CODE _error_code;
    /// <summary>
    /// Field 1 is required, so OK (0) is written too. A reader therefore finds an explicit result
    /// rather than a missing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    private int _quest_id;
    /// <summary>
    /// Field 2 carries the quest_id that the result refers to, next to the result in field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quest_id
    {
      get { return _quest_id; }
      set { _quest_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The quests that changed.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUEST_UPDATE")]
  public class S_QUEST_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is readonly and has no setter. protobuf-net fills it by adding each decoded
    /// QuestData, so decoding into an instance that already holds entries appends to them rather
    /// than replacing them. An empty list writes nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.QuestData> _quest = new global::System.Collections.Generic.List<global::pb.common.QuestData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.QuestData> quest
    {
      get { return _quest; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The new day's whole quest list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_QUEST_RESET")]
  public class S_QUEST_RESET : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This has the same shape and field number as S_QUEST_UPDATE, so the two encode to identical
    /// bytes for the same list. Only the message type tells a full reset from a list of changes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.QuestData> _quest = new global::System.Collections.Generic.List<global::pb.common.QuestData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.QuestData> quest
    {
      get { return _quest; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C_ACHIEVEMENT_GET_REWARD")]
  public class C_ACHIEVEMENT_GET_REWARD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the achievement counterpart of C_QUEST_GET_REWARD: one required varint id in field
    /// 1.
    /// </summary>
    private int _achievement_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"achievement_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int achievement_id
    {
      get { return _achievement_id; }
      set { _achievement_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ACHIEVEMENT_GET_REWARD")]
  public class S_ACHIEVEMENT_GET_REWARD : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"ERROR_CODE")]
    public enum ERROR_CODE
    {
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
      OK = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_READY", Value=1)]
      NOT_READY = 1,
    }

    private ERROR_CODE _error_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    private int _achievement_id;
    /// <summary>
    /// The reply puts achievement_id in field 2, after the result in field 1, matching the layout
    /// of S_QUEST_GET_REWARD.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"achievement_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int achievement_id
    {
      get { return _achievement_id; }
      set { _achievement_id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The achievements that changed.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_ACHIEVEMENT_UPDATE")]
  public class S_ACHIEVEMENT_UPDATE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each AchievementData is written as its own length-prefixed message under field 1, once per
    /// element and in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.AchievementData> _achievement = new global::System.Collections.Generic.List<global::pb.common.AchievementData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"achievement", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.AchievementData> achievement
    {
      get { return _achievement; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The evolve reward categories that changed, as in login.S_INIT_DATA.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S_CARD_EVOLVE_REWARD")]
  public class S_CARD_EVOLVE_REWARD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each changed category is a nested CardEvolveReward message, written length-prefixed under
    /// field 1. A decode adds the entries to the existing readonly list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::pb.common.CardEvolveReward> _evolve_reward = new global::System.Collections.Generic.List<global::pb.common.CardEvolveReward>();
    [global::ProtoBuf.ProtoMember(1, Name=@"evolve_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::pb.common.CardEvolveReward> evolve_reward
    {
      get { return _evolve_reward; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
