/*
 * Reports a battle's outcome: a required result enum at tag 1, then optional rewards and results
 * at tags 2 to 10. The five int rewards and chapter_pass_reward keep nullable backing fields, so
 * "not sent" stays distinct from 0 or false. Each public getter hides that by returning the
 * default, and the matching Specified property, ShouldSerialize method and Reset method expose and
 * control presence. The chest, arena and guild duel members are message references, where null
 * means absent and nothing is written.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Security;
namespace pb.battle {
    [global::ProtoBuf.ProtoContract(Name=@"S_BATTLE_END")]
    [global::System.Serializable]
    public partial class S_BATTLE_END : global::ProtoBuf.IExtensible
    {
        public S_BATTLE_END() {}
        
        /// <summary>
        /// result is required, so it is serialized on every message even when it holds the numeric
        /// value 0.
        /// </summary>
        private commdef.BATTLE_RESULT _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public commdef.BATTLE_RESULT result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// A null backing value means the field is absent; any non-null value, including 0, means
        /// it is present and will be sent.
        /// </summary>
        private int? _loot_card_exp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"loot_card_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int loot_card_exp
        {
            // This returns 0 when the field is absent, so reading loot_card_exp alone cannot
            // separate "none sent" from "0 sent"; loot_card_expSpecified answers that.
            get { return _loot_card_exp ?? default(int); }
            // Assigning any value, even 0, makes the field present.
            set { _loot_card_exp = value; }
        }
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from treating this flag as data, and Browsable(false)
        /// hides it from property grids.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool loot_card_expSpecified
        {
            get { return _loot_card_exp != null; }
            // The setter acts only when the requested state differs from the current one. For
            // example, if the field is null and the flag is set to true, it stores
            // this.loot_card_exp, which is 0, so the field becomes present as 0. If it holds 25
            // and the flag is set to false, it becomes null. If it holds 25 and the flag is set to
            // true, nothing changes.
            set { if (value == (_loot_card_exp == null)) _loot_card_exp = value ? this.loot_card_exp : (int?) null; }
        }
        /// <summary>
        /// protobuf-net and other serializers that follow the ShouldSerialize naming convention
        /// call this to decide whether to write the member, so an absent value is skipped rather
        /// than sent as 0.
        /// </summary>
        private bool ShouldSerializeloot_card_exp() { return loot_card_expSpecified; }
        /// <summary>
        /// Reset returns the field to absent through the Specified setter, which nulls the backing
        /// value.
        /// </summary>
        private void Resetloot_card_exp() { loot_card_expSpecified = false; }

        /// <summary>
        /// loot_gold, loot_diamond, loot_vigor and loot_glory repeat the same nullable pattern at
        /// tags 3 to 6. Each has its own presence flag, so any subset of them can be sent.
        /// </summary>
        private int? _loot_gold;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"loot_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int loot_gold
        {
            get { return _loot_gold ?? default(int); }
            set { _loot_gold = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool loot_goldSpecified
        {
            get { return _loot_gold != null; }
            // As with the other rewards, turning the flag on for an absent value stores 0, and
            // turning it off discards whatever amount was held.
            set { if (value == (_loot_gold == null)) _loot_gold = value ? this.loot_gold : (int?) null; }
        }
        private bool ShouldSerializeloot_gold() { return loot_goldSpecified; }
        private void Resetloot_gold() { loot_goldSpecified = false; }

        private int? _loot_diamond;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"loot_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int loot_diamond
        {
            get { return _loot_diamond ?? default(int); }
            set { _loot_diamond = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool loot_diamondSpecified
        {
            get { return _loot_diamond != null; }
            set { if (value == (_loot_diamond == null)) _loot_diamond = value ? this.loot_diamond : (int?) null; }
        }
        private bool ShouldSerializeloot_diamond() { return loot_diamondSpecified; }
        private void Resetloot_diamond() { loot_diamondSpecified = false; }

        private int? _loot_vigor;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"loot_vigor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int loot_vigor
        {
            get { return _loot_vigor ?? default(int); }
            set { _loot_vigor = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool loot_vigorSpecified
        {
            get { return _loot_vigor != null; }
            set { if (value == (_loot_vigor == null)) _loot_vigor = value ? this.loot_vigor : (int?) null; }
        }
        private bool ShouldSerializeloot_vigor() { return loot_vigorSpecified; }
        private void Resetloot_vigor() { loot_vigorSpecified = false; }

        private int? _loot_glory;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"loot_glory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int loot_glory
        {
            get { return _loot_glory ?? default(int); }
            set { _loot_glory = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool loot_glorySpecified
        {
            get { return _loot_glory != null; }
            set { if (value == (_loot_glory == null)) _loot_glory = value ? this.loot_glory : (int?) null; }
        }
        private bool ShouldSerializeloot_glory() { return loot_glorySpecified; }
        private void Resetloot_glory() { loot_glorySpecified = false; }

        /// <summary>
        /// The chest is a nested message at tag 7. Null is its absent state and is not written, and
        /// DefaultValue(null) states that default for tooling.
        /// </summary>
        private pb.battle.Chest _loot_chest;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"loot_chest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.battle.Chest loot_chest
        {
            get { return _loot_chest; }
            set { _loot_chest = value; }
        }
        /// <summary>
        /// arena_result and guild_duel_result follow the same null-means-absent rule. Nothing here
        /// limits how many of the three result messages are set, so a receiver may see any
        /// combination of them.
        /// </summary>
        private pb.battle.ArenaResult _arena_result;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"arena_result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.battle.ArenaResult arena_result
        {
            get { return _arena_result; }
            set { _arena_result = value; }
        }
        private pb.battle.GuildDuelResult _guild_duel_result;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"guild_duel_result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pb.battle.GuildDuelResult guild_duel_result
        {
            get { return _guild_duel_result; }
            set { _guild_duel_result = value; }
        }
        /// <summary>
        /// A bool? backing field lets an explicitly assigned false still be sent, while an absent
        /// value reads as false. On the wire it is a varint of 0 or 1.
        /// </summary>
        private bool? _chapter_pass_reward;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"chapter_pass_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool chapter_pass_reward
        {
            get { return _chapter_pass_reward ?? default(bool); }
            set { _chapter_pass_reward = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool chapter_pass_rewardSpecified
        {
            get { return _chapter_pass_reward != null; }
            set { if (value == (_chapter_pass_reward == null)) _chapter_pass_reward = value ? this.chapter_pass_reward : (bool?) null; }
        }
        private bool ShouldSerializechapter_pass_reward() { return chapter_pass_rewardSpecified; }
        private void Resetchapter_pass_reward() { chapter_pass_rewardSpecified = false; }
        /// <summary>
        /// Lazily created storage for fields with tags this class does not declare, so they are
        /// kept through a read and write cycle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
