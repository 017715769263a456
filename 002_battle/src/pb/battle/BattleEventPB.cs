/*
 * Declares two protobuf-net enums for battle events: one for the kind of change a matrix effect
 * applies, and one for what an effect's target refers to. Each ProtoEnum attribute repeats the
 * member's name and number, so the number written on the wire equals its C# integer value.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb;
using System.ComponentModel;
using ProtoBuf;
namespace pb.battle {
  [global::ProtoBuf.ProtoContract(Name=@"MATRIX_EFFECT")]
  public enum MATRIX_EFFECT {
    
    [global::ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
    NONE = 0,
    
    [global::ProtoBuf.ProtoEnum(Name=@"CREATE", Value=1)]
    CREATE = 1,
    
    [global::ProtoBuf.ProtoEnum(Name=@"TRANSFORM", Value=2)]
    TRANSFORM = 2,
    
    [global::ProtoBuf.ProtoEnum(Name=@"EXPLODE", Value=3)]
    EXPLODE = 3,
    
    [global::ProtoBuf.ProtoEnum(Name=@"DESTROY", Value=4)]
    DESTROY = 4
  }
  
  /// <summary>
  /// Zero is TARGET_NONE, which is what default(TARGET_TYPE) holds when no target is set.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"TARGET_TYPE")]
  public enum TARGET_TYPE {
    
    [global::ProtoBuf.ProtoEnum(Name=@"TARGET_NONE", Value=0)]
    TARGET_NONE = 0,
    
    [global::ProtoBuf.ProtoEnum(Name=@"TARGET_UNIT", Value=1)]
    TARGET_UNIT = 1,
    
    [global::ProtoBuf.ProtoEnum(Name=@"TARGET_GEM", Value=2)]
    TARGET_GEM = 2
  }
  
}

#endregion
