/*
 * Defines protobuf-net contracts for parts of a user profile: a name-and-count pair, per-mission
 * club state, a weight for each campaign event type, and tower challenge state. Scalar members are
 * written only when they differ from their DefaultValue, and each field initializer matches that
 * default, so omitted values decode back to it. The list members have only getters and are created
 * with the object, so deserialization fills them in place. Each type keeps unknown fields in its
 * extension object, so data under undeclared tags survives a read and rewrite.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace S
{
    /// <summary>
    /// Both members default to "" and 0, so an entry with Name "" and Count 0 serializes to an
    /// empty message and reads back identically.
    /// </summary>
    [System.Serializable, ProtoContract(Name = @"NameCountStruct")]
    public  class NameCountStruct : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        private string _Name = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _Count = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"ClubMissionState")]
    public  class ClubMissionState : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        private string _Id = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// WasStarted, Result and Completed are separate flags that each default to false and are
        /// never written when false. A record without them therefore decodes with all three false.
        /// </summary>
        private bool _WasStarted = default(bool);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"WasStarted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool WasStarted
        {
            get { return _WasStarted; }
            set { _WasStarted = value; }
        }
        private bool _Result = default(bool);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
        /// <summary>
        /// Stored as a varint long with default 0, so a zero timestamp is omitted from the payload;
        /// this type does not fix its unit.
        /// </summary>
        private long _Timestamp = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = value; }
        }
        /// <summary>
        /// Readonly and created by the initializer, so protobuf-net calls Add on this instance
        /// instead of assigning a list. Merging a second payload into an existing object therefore
        /// appends its Friends to the ones already present rather than replacing them. As a
        /// List&lt;string&gt;, it keeps duplicate entries.
        /// </summary>
        private readonly List<string> _Friends = new List<string>();
        [global::ProtoBuf.ProtoMember(5, Name = @"Friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> Friends
        {
            get { return _Friends; }
        }

        private bool _Completed = default(bool);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Completed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Completed
        {
            get { return _Completed; }
            set { _Completed = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CampaignEventWeight")]
    public  class CampaignEventWeight : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// An omitted event type reads as CampaignEventTypeRegular, so a weight message carrying
        /// only field 2 applies to that type.
        /// </summary>
        private CampaignEventType _EventType = CampaignEventType.CampaignEventTypeRegular;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"EventType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CampaignEventType.CampaignEventTypeRegular)]
        public CampaignEventType EventType
        {
            get { return _EventType; }
            set { _EventType = value; }
        }
        private float _Weight = default(float);
        /// <summary>
        /// FixedSize writes the float as four bytes whatever its value, and a weight of 0 is left
        /// out because it equals the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Weight", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"MkTowerState")]
    public  class MkTowerState : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The declared tags are 1, 3, 7, 8, 10, 11 and 12; tags 2, 4, 5, 6 and 9 are unused. Data
        /// arriving under those numbers goes into the extension object and is written back on save.
        /// Giving a new member one of those tags would let such kept data fill it.
        /// </summary>
        private bool _ChallengeStarted = default(bool);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ChallengeStarted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool ChallengeStarted
        {
            get { return _ChallengeStarted; }
            set { _ChallengeStarted = value; }
        }
        private int _TotalWins = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"TotalWins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int TotalWins
        {
            get { return _TotalWins; }
            set { _TotalWins = value; }
        }
        /// <summary>
        /// A 64-bit varint at tag 7; its zero default is omitted, and a negative value would take
        /// ten bytes.
        /// </summary>
        private long _LeaderbardPoints = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"LeaderbardPoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long LeaderbardPoints
        {
            get { return _LeaderbardPoints; }
            set { _LeaderbardPoints = value; }
        }
        private bool _BattleStarted = default(bool);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"BattleStarted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool BattleStarted
        {
            get { return _BattleStarted; }
            set { _BattleStarted = value; }
        }
        private int _LastWinLeaderboardPointsBonus = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"LastWinLeaderboardPointsBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int LastWinLeaderboardPointsBonus
        {
            get { return _LastWinLeaderboardPointsBonus; }
            set { _LastWinLeaderboardPointsBonus = value; }
        }
        /// <summary>
        /// Repeated strings at tag 11. They follow the same append-on-merge behaviour as Friends,
        /// and nothing here stops the same entry from being added twice.
        /// </summary>
        private readonly List<string> _CollectedRevenues = new List<string>();
        [global::ProtoBuf.ProtoMember(11, Name = @"CollectedRevenues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> CollectedRevenues
        {
            get { return _CollectedRevenues; }
        }

        /// <summary>
        /// ChallengeStarted, BattleStarted and TowerCompleted are independent flags that this type
        /// does not tie together. Any combination, such as TowerCompleted true with
        /// ChallengeStarted false, can be stored, so whoever sets them must keep them consistent.
        /// </summary>
        private bool _TowerCompleted = default(bool);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"TowerCompleted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool TowerCompleted
        {
            get { return _TowerCompleted; }
            set { _TowerCompleted = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
