/*
 * Defines battle messages. The C_ types carry a player's choice (gem move, spell cast, auto mode,
 * revive or not, give up), and the S_ types carry a result. C_REVIVE, C_NOT_REVIVE and
 * S_NOT_REVIVE have no fields, so the message type alone carries the meaning. S_REVIVE and
 * S_GIVE_UP each have a nested ERROR_CODE enum with OK as 0. Optional scalars follow the same
 * nullable-field and Specified pattern as ActionData.
 */
namespace pb.battle
{
  [global::ProtoBuf.ProtoContract(Name="C_MOVE_GEM")]
  [global::System.Serializable]
  public class C_MOVE_GEM : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both ints are required, so they are always written, even when a value is 0.
    /// </summary>
    private int _src;
    private int _dst;
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_MOVE_GEM() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="src", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int src
    {
      get { return _src; }
      set { _src = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="dst", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int dst
    {
      get { return _dst; }
      set { _dst = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name="C_CAST_SPELL")]
  [global::System.Serializable]
  public class C_CAST_SPELL : global::ProtoBuf.IExtensible
  {
    private int _spell_id;
    /// <summary>
    /// Held as a nested message; the member is marked required, so it is always part of the encoded
    /// form.
    /// </summary>
    private pb.battle.SpellTarget _target;
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_CAST_SPELL() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="spell_id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int spell_id
    {
      get { return _spell_id; }
      set { _spell_id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="target", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public pb.battle.SpellTarget target
    {
      get { return _target; }
      set { _target = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// stage_index is always sent; focus_target is optional.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="C_AUTO")]
  [global::System.Serializable]
  public class C_AUTO : global::ProtoBuf.IExtensible
  {
    private int _stage_index;
    /// <summary>
    /// Nullable so that "no focus target" differs from target 0.
    /// </summary>
    private int? _focus_target;
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_AUTO() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="stage_index", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_index
    {
      get { return _stage_index; }
      set { _stage_index = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="focus_target", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int focus_target
    {
      // Reads 0 when no target was set, so check focus_targetSpecified before using it.
      get { return _focus_target ?? default(int); }
      set { _focus_target = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool focus_targetSpecified
    {
      get { return _focus_target != null; }
      set
      {
        // On a fresh object, focus_targetSpecified = true stores an explicit 0, so 0 is written;
        // setting it to false nulls the field again.
        if (value == (_focus_target == null))
          _focus_target = value ? this.focus_target : (int?)null;
      }
    }
    private bool ShouldSerializefocus_target() { return focus_targetSpecified; }
    private void Resetfocus_target() { focus_targetSpecified = false; }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Has no members: its encoded body is empty, and only its extension data can carry extra fields.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="C_REVIVE")]
  [global::System.Serializable]
  public class C_REVIVE : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_REVIVE() {}
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name="S_REVIVE")]
  [global::System.Serializable]
  public class S_REVIVE : global::ProtoBuf.IExtensible
  {
    private pb.battle.S_REVIVE.ERROR_CODE _error_code;
    private global::ProtoBuf.IExtension extensionObject;
    
    public S_REVIVE() {}

    /// <summary>
    /// OK is 0, so a new S_REVIVE reads OK until error_code is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="ERROR_CODE")]
    public enum ERROR_CODE
    {
      
      [global::ProtoBuf.ProtoEnum(Name="OK", Value=0)]
      OK = 0,
            
      [global::ProtoBuf.ProtoEnum(Name="NOT_ENOUGH_DIAMOND", Value=1)]
      NOT_ENOUGH_DIAMOND = 1
    }
  
    /// <summary>
    /// Required, so even OK is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error_code", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public pb.battle.S_REVIVE.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Like C_REVIVE, an empty-bodied message whose type is the whole signal.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="C_NOT_REVIVE")]
  [global::System.Serializable]
  public class C_NOT_REVIVE : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_NOT_REVIVE() {}
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name="S_NOT_REVIVE")]
  [global::System.Serializable]
  public class S_NOT_REVIVE : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    public S_NOT_REVIVE() {}
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries only the required stage index.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="C_GIVE_UP")]
  [global::System.Serializable]
  public class C_GIVE_UP : global::ProtoBuf.IExtensible
  {
    private int _stage_index;
    private global::ProtoBuf.IExtension extensionObject;
    
    public C_GIVE_UP() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="stage_index", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_index
    {
      get { return _stage_index; }
      set { _stage_index = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name="S_GIVE_UP")]
  [global::System.Serializable]
  public class S_GIVE_UP : global::ProtoBuf.IExtensible
  {
    private pb.battle.S_GIVE_UP.ERROR_CODE _error_code;
    private int? _stage_index;
    private global::ProtoBuf.IExtension extensionObject;
    
    public S_GIVE_UP() {}

    /// <summary>
    /// OK is 0, so a new S_GIVE_UP reads OK until error_code is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="ERROR_CODE")]
    public enum ERROR_CODE
    {
      
      [global::ProtoBuf.ProtoEnum(Name="OK", Value=0)]
      OK = 0,
            
      [global::ProtoBuf.ProtoEnum(Name="NOT_IN_BATTLE", Value=1)]
      NOT_IN_BATTLE = 1
    }
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="error_code", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public pb.battle.S_GIVE_UP.ERROR_CODE error_code
    {
      get { return _error_code; }
      set { _error_code = value; }
    }

    /// <summary>
    /// Optional, unlike the required stage_index in C_GIVE_UP; it reads 0 when absent, so check
    /// stage_indexSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="stage_index", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_index
    {
      get { return _stage_index ?? default(int); }
      set { _stage_index = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool stage_indexSpecified
    {
      get { return _stage_index != null; }
      set
      {
        // Setting stage_indexSpecified to true on an unset field stores 0 explicitly; setting it
        // to false clears it.
        if (value == (_stage_index == null))
          _stage_index = value ? this.stage_index : (int?)null;
      }
    }
    private bool ShouldSerializestage_index() { return stage_indexSpecified; }
    private void Resetstage_index() { stage_indexSpecified = false; }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
