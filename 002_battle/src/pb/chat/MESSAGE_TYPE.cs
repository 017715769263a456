/*
 * Declares the protobuf-net enum that tags a chat message as plain TEXT or as one of fourteen
 * values named after summons, card and rune maximums, secret items, two tower modes, and guild
 * battles and duels. Each ProtoEnum attribute repeats the member's name and number, so the
 * serialized value is the member's integer.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb;
using System.ComponentModel;
using ProtoBuf;
namespace pb.chat {
  /// <summary>
  /// Values run without gaps from 0 to 15. A new member needs a new number, because reusing one
  /// would change how already stored or received messages decode.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MESSAGE_TYPE")]
  public enum MESSAGE_TYPE {
    
    /// <summary>
    /// NONE (0) is the value that default(MESSAGE_TYPE) holds.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
    NONE = 0,
    
    [global::ProtoBuf.ProtoEnum(Name=@"TEXT", Value=1)]
    TEXT = 1,
    
    [global::ProtoBuf.ProtoEnum(Name=@"SUMMON_BORN_STAR_5", Value=2)]
    SUMMON_BORN_STAR_5 = 2,
    
    [global::ProtoBuf.ProtoEnum(Name=@"CARD_STAR_MAX", Value=3)]
    CARD_STAR_MAX = 3,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RUNE_LEVEL_MAX", Value=4)]
    RUNE_LEVEL_MAX = 4,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GAIN_SECRET_ITEM", Value=5)]
    GAIN_SECRET_ITEM = 5,
    
    [global::ProtoBuf.ProtoEnum(Name=@"OPEN_SECRET", Value=6)]
    OPEN_SECRET = 6,
    
    [global::ProtoBuf.ProtoEnum(Name=@"TOWER_100_NORMAL", Value=7)]
    TOWER_100_NORMAL = 7,
    
    [global::ProtoBuf.ProtoEnum(Name=@"TOWER_100_HARD", Value=8)]
    TOWER_100_HARD = 8,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_BATTLE_START", Value=9)]
    GUILD_BATTLE_START = 9,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_BATTLE_VICTORY", Value=10)]
    GUILD_BATTLE_VICTORY = 10,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_BATTLE_DEFEATED", Value=11)]
    GUILD_BATTLE_DEFEATED = 11,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_DUEL_START", Value=12)]
    GUILD_DUEL_START = 12,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_DUEL_WIN", Value=13)]
    GUILD_DUEL_WIN = 13,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_DUEL_LOSE", Value=14)]
    GUILD_DUEL_LOSE = 14,
    
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_DUEL_DRAW", Value=15)]
    GUILD_DUEL_DRAW = 15
  }
  
}

#endregion
