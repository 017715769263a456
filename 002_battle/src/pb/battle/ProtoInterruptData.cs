/*
 * Defines two battle-side contracts: S_INTERRUPT reports an interruption kind through one required
 * enum, and S_BATTLE_ACTION carries a batch of ActionData steps in a single repeated field.
 */
namespace pb.battle
{
  [global::ProtoBuf.ProtoContract(Name="S_INTERRUPT")]
  [global::System.Serializable]
  public class S_INTERRUPT : global::ProtoBuf.IExtensible
  {
    private pb.battle.S_INTERRUPT.INTERRUPT_TYPE _interrupt_type;
    private global::ProtoBuf.IExtension extensionObject;
    
    public S_INTERRUPT() {}

    /// <summary>
    /// NONE is 0, so a freshly constructed S_INTERRUPT holds NONE until interrupt_type is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="INTERRUPT_TYPE")]
    public enum INTERRUPT_TYPE
    {
      
      [global::ProtoBuf.ProtoEnum(Name="NONE", Value=0)]
      NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name="ARENA_WEEK_SETTLE", Value=1)]
      ARENA_WEEK_SETTLE = 1,
            
      [global::ProtoBuf.ProtoEnum(Name="GUILD_WAR_SETTLE", Value=2)]
      GUILD_WAR_SETTLE = 2
    }
  
    /// <summary>
    /// Required, so it is written even when its value is NONE.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="interrupt_type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public pb.battle.S_INTERRUPT.INTERRUPT_TYPE interrupt_type
    {
      get { return _interrupt_type; }
      set { _interrupt_type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Serializing this message writes each ActionData in list order as a nested message.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="S_BATTLE_ACTION")]
  [global::System.Serializable]
  public class S_BATTLE_ACTION : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    public S_BATTLE_ACTION() {}
    
    /// <summary>
    /// Read-only and never null; reading a message appends to it, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb.battle.ActionData> _action = new global::System.Collections.Generic.List<pb.battle.ActionData>();
    [global::ProtoBuf.ProtoMember(1, Name="action", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb.battle.ActionData> action
    {
      get { return _action; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
