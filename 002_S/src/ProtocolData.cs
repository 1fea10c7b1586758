/*
 * Defines protobuf-net message contracts for a notification envelope, battle action logs, recorded
 * move animation frames, a purchase command, and win and player statistics. Each class pairs a
 * private field with a property, and the field's initializer matches the value its DefaultValue
 * attribute names. A member left at that default is therefore omitted on write, and the
 * initializer restores it on read. Nested messages form trees: NotificationContainer holds
 * optional command messages, BattleProtocol holds BattleProtocolRecord items, MovesAnimationData
 * holds MoveRecordData, which holds MoveFrameData with Vect3 positions, and WinStatistics holds
 * WinWithStyleGroup entries. Repeated members are get-only lists that the serializer fills in
 * place. Each class implements IExtensible, so fields with numbers it does not map are kept and
 * written back out.
 */
namespace S
{
using ProtoBuf;
using System;
using System.Collections.Generic;

  /// <summary>
  /// Envelope whose fifteen members are each an optional nested message defaulting to null. A null
  /// member is not written, and a member absent from the input stays null after reading, so readers
  /// must null-check every property they consult. Nothing in this class limits how many members are
  /// set at once.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NotificationContainer")]
  public class NotificationContainer : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds field data the contract does not map; it stays null until GetExtensionObject is asked
    /// to create it, for example when an unknown field is read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    private CommandWeaponUnlockNotification _CommandWeaponUnlockNotification = null;
    /// <summary>
    /// Number 1 is this member's identity on the wire. Renumbering it, or reusing the number for
    /// another type, makes existing data bind to the wrong member or fall into extension data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CommandWeaponUnlockNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandWeaponUnlockNotification CommandWeaponUnlockNotification
    {
      get { return _CommandWeaponUnlockNotification; }
      set { _CommandWeaponUnlockNotification = value; }
    }
    private CommandCustomizationUnlockNotification _CommandCustomizationUnlockNotification = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CommandCustomizationUnlockNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandCustomizationUnlockNotification CommandCustomizationUnlockNotification
    {
      get { return _CommandCustomizationUnlockNotification; }
      set { _CommandCustomizationUnlockNotification = value; }
    }
    private CommandMoveUnlockNotification _CommandMoveUnlockNotification = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CommandMoveUnlockNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMoveUnlockNotification CommandMoveUnlockNotification
    {
      get { return _CommandMoveUnlockNotification; }
      set { _CommandMoveUnlockNotification = value; }
    }
    private CommandQuestNotification _CommandQuestNotification = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"CommandQuestNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandQuestNotification CommandQuestNotification
    {
      get { return _CommandQuestNotification; }
      set { _CommandQuestNotification = value; }
    }
    /// <summary>
    /// Binary protobuf output identifies this member by number 5, not by its Name, so the spelling
    /// of the name does not affect the bytes.
    /// </summary>
    private CommanOpenNewStyle _CommanOpenNewStyle = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"CommanOpenNewStyle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommanOpenNewStyle CommanOpenNewStyle
    {
      get { return _CommanOpenNewStyle; }
      set { _CommanOpenNewStyle = value; }
    }
    private CommandPvpPrizeNotification _CommandPvpPrizeNotification = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"CommandPvpPrizeNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandPvpPrizeNotification CommandPvpPrizeNotification
    {
      get { return _CommandPvpPrizeNotification; }
      set { _CommandPvpPrizeNotification = value; }
    }
    private CommandPvpNewTournamentNotification _CommandPvpNewTournamentNotification = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"CommandPvpNewTournamentNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandPvpNewTournamentNotification CommandPvpNewTournamentNotification
    {
      get { return _CommandPvpNewTournamentNotification; }
      set { _CommandPvpNewTournamentNotification = value; }
    }
    private CommandStyleLevelUpNotification _CommandStyleLevelUpNotification = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"CommandStyleLevelUpNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandStyleLevelUpNotification CommandStyleLevelUpNotification
    {
      get { return _CommandStyleLevelUpNotification; }
      set { _CommandStyleLevelUpNotification = value; }
    }
    private CommandClubMissionCompletedNotification _CommandClubMissionCompletedNotification = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"CommandClubMissionCompletedNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClubMissionCompletedNotification CommandClubMissionCompletedNotification
    {
      get { return _CommandClubMissionCompletedNotification; }
      set { _CommandClubMissionCompletedNotification = value; }
    }
    private CommandMenuUnlockNotification _CommandMenuUnlockNotification = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"CommandMenuUnlockNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMenuUnlockNotification CommandMenuUnlockNotification
    {
      get { return _CommandMenuUnlockNotification; }
      set { _CommandMenuUnlockNotification = value; }
    }
    private CommandClubGiveRevenue _CommandClubGiveRevenue = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"CommandClubGiveRevenue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClubGiveRevenue CommandClubGiveRevenue
    {
      get { return _CommandClubGiveRevenue; }
      set { _CommandClubGiveRevenue = value; }
    }
    private CommandOpenNewBanner _CommandOpenNewBanner = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"CommandOpenNewBanner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandOpenNewBanner CommandOpenNewBanner
    {
      get { return _CommandOpenNewBanner; }
      set { _CommandOpenNewBanner = value; }
    }
    private CommandMkTowerNotification _CommandMkTowerNotification = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"CommandMkTowerNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMkTowerNotification CommandMkTowerNotification
    {
      get { return _CommandMkTowerNotification; }
      set { _CommandMkTowerNotification = value; }
    }
    private CommandMessgeBoxNotification _CommandMessgeBoxNotification = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"CommandMessgeBoxNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMessgeBoxNotification CommandMessgeBoxNotification
    {
      get { return _CommandMessgeBoxNotification; }
      set { _CommandMessgeBoxNotification = value; }
    }
    private CommandMessageBoxEventNotification _CommandMessageBoxEventNotification = null;
    /// <summary>
    /// This member uses number 17, while 15 and 16 are unmapped here. Data arriving under 15 or 16
    /// binds to no property and is held in extensionObject instead.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"CommandMessageBoxEventNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMessageBoxEventNotification CommandMessageBoxEventNotification
    {
      get { return _CommandMessageBoxEventNotification; }
      set { _CommandMessageBoxEventNotification = value; }
    }
    /// <summary>
    /// Explicit IExtensible implementation, identical in every class here.
    /// Extensible.GetExtensionObject returns the stored extension, and when createIfMissing is true
    /// and the field is null it allocates one through the ref parameter. This lets an instance keep
    /// unknown fields across a read-then-write cycle.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single-string message. An empty TournamentId is omitted on write and is also what an absent
  /// field decodes to, so an unset identifier and an empty one look the same to a reader.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommandPvpNewTournamentNotification")]
  public class CommandPvpNewTournamentNotification : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _TournamentId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string TournamentId
    {
      get { return _TournamentId; }
      set { _TournamentId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same single-string shape as CommandPvpNewTournamentNotification, but carrying QuestId under
  /// field 1. With an empty QuestId and no extension data, the message body is zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommandAchievementUnlocked")]
  public class CommandAchievementUnlocked : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _QuestId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string QuestId
    {
      get { return _QuestId; }
      set { _QuestId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Ordered log of BattleProtocolRecord items. Repeated field 1 preserves list order on the wire,
  /// so Records reads back in the sequence the entries were added.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleProtocol")]
  public class BattleProtocol : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Readonly and created at construction, so Records is never null. With no setter, the
    /// serializer adds decoded items to this existing list: deserializing into an instance that
    /// already holds records appends to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleProtocolRecord> _Records = new global::System.Collections.Generic.List<BattleProtocolRecord>();
    [global::ProtoBuf.ProtoMember(1, Name=@"Records", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleProtocolRecord> Records
    {
      get { return _Records; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One logged battle action: two 32-bit floats, an action enum, a result enum and a flag. Each
  /// member equal to its default is skipped when written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleProtocolRecord")]
  public class BattleProtocolRecord : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// FixedSize floats take four bytes after a one-byte key. A Distance of 0 is not written at
    /// all, so a real zero and an unset value both read back as 0.
    /// </summary>
    private float _Distance = 0f;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Distance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float Distance
    {
      get { return _Distance; }
      set { _Distance = value; }
    }
    /// <summary>
    /// Enums marked TwosComplement are written as the varint of their numeric value. Null serves as
    /// both initializer and DefaultValue, so it is omitted on write, and an absent field reads back
    /// as Null.
    /// </summary>
    private BattleActionType _Action = BattleActionType.Null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(BattleActionType.Null)]
    public BattleActionType Action
    {
      get { return _Action; }
      set { _Action = value; }
    }
    /// <summary>
    /// ActionResultNull plays the same default role for Result: it is never written, and it is what
    /// a missing field decodes to.
    /// </summary>
    private BattleProtocolRecordResult _Result = BattleProtocolRecordResult.ActionResultNull;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(BattleProtocolRecordResult.ActionResultNull)]
    public BattleProtocolRecordResult Result
    {
      get { return _Result; }
      set { _Result = value; }
    }
    /// <summary>
    /// Example: a Timestamp of 2.5f becomes key byte 37 (4 &lt;&lt; 3 | 5, field 4 with wire type
    /// 5) followed by four little-endian bytes, five bytes in all; 0f writes nothing.
    /// </summary>
    private float _Timestamp = 0f;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Timestamp", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float Timestamp
    {
      get { return _Timestamp; }
      set { _Timestamp = value; }
    }
    /// <summary>
    /// Only true is written, as varint 1 after the key; false is the default and is omitted.
    /// </summary>
    private bool _IsBaseRule = false;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"IsBaseRule", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsBaseRule
    {
      get { return _IsBaseRule; }
      set { _IsBaseRule = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds two independent lists of MoveRecordData under fields 1 and 2. Nothing here links an
  /// entry in one list to the entry at the same index in the other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MovesAnimationData")]
  public class MovesAnimationData : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Get-only and created with the object, so it is never null. Decoded entries are appended to
    /// it; an empty list writes nothing and reads back empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MoveRecordData> _ManRecords = new global::System.Collections.Generic.List<MoveRecordData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ManRecords", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MoveRecordData> ManRecords
    {
      get { return _ManRecords; }
    }

    /// <summary>
    /// Filled and written like ManRecords but under field 2, so the two lists stay separate on the
    /// wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MoveRecordData> _WomanRecords = new global::System.Collections.Generic.List<MoveRecordData>();
    [global::ProtoBuf.ProtoMember(2, Name=@"WomanRecords", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MoveRecordData> WomanRecords
    {
      get { return _WomanRecords; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One recorded move: the FromAnim and ToAnim animation ids, an action type, a distance, a frame
  /// list and two further floats. Number 6 is unmapped in this class, so data sent under 6 lands in
  /// extension data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MoveRecordData")]
  public class MoveRecordData : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// AnimNoneId is both initializer and DefaultValue. A FromAnim left at AnimNoneId is omitted,
    /// and a missing field restores it; ToAnim follows the same rule.
    /// </summary>
    private AnimationId _FromAnim = AnimationId.AnimNoneId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FromAnim", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(AnimationId.AnimNoneId)]
    public AnimationId FromAnim
    {
      get { return _FromAnim; }
      set { _FromAnim = value; }
    }
    private AnimationId _ToAnim = AnimationId.AnimNoneId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ToAnim", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(AnimationId.AnimNoneId)]
    public AnimationId ToAnim
    {
      get { return _ToAnim; }
      set { _ToAnim = value; }
    }
    private BattleActionType _ActionType = BattleActionType.Null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ActionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(BattleActionType.Null)]
    public BattleActionType ActionType
    {
      get { return _ActionType; }
      set { _ActionType = value; }
    }
    private float _MoveDistance = 0f;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"MoveDistance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float MoveDistance
    {
      get { return _MoveDistance; }
      set { _MoveDistance = value; }
    }
    /// <summary>
    /// Frames keep list order under repeated field 5. FrameNum inside each item is a separate
    /// stored value, and nothing here checks that it matches the item's index or is unique.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MoveFrameData> _Frames = new global::System.Collections.Generic.List<MoveFrameData>();
    [global::ProtoBuf.ProtoMember(5, Name=@"Frames", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MoveFrameData> Frames
    {
      get { return _Frames; }
    }

    /// <summary>
    /// BlendParameter and NormalizedTime are stored and written as given, with no range check in
    /// this class. Only an exact 0 is omitted.
    /// </summary>
    private float _BlendParameter = 0f;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"BlendParameter", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float BlendParameter
    {
      get { return _BlendParameter; }
      set { _BlendParameter = value; }
    }
    private float _NormalizedTime = 0f;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"NormalizedTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float NormalizedTime
    {
      get { return _NormalizedTime; }
      set { _NormalizedTime = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One sampled frame: a frame number, five optional Vect3 positions, a state, an animation id and
  /// a transition flag. Numbers 7 and 8 are declared before 5 and 6; this does not matter, because
  /// members are matched by number, not declaration order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MoveFrameData")]
  public class MoveFrameData : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Example: FrameNum 300 writes key byte 8 and then 0xAC 0x02, three bytes in all. A negative
    /// FrameNum takes ten varint bytes, because TwosComplement does not zigzag-encode; 0 is
    /// omitted.
    /// </summary>
    private int _FrameNum = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FrameNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int FrameNum
    {
      get { return _FrameNum; }
      set { _FrameNum = value; }
    }
    /// <summary>
    /// Each position is a nested Vect3 defaulting to null. A null position is not written, and an
    /// absent one reads back as null, so each position must be null-checked separately.
    /// </summary>
    private Vect3 _WeaponRootPos = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"WeaponRootPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Vect3 WeaponRootPos
    {
      get { return _WeaponRootPos; }
      set { _WeaponRootPos = value; }
    }
    private Vect3 _WeaponTipPos = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"WeaponTipPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Vect3 WeaponTipPos
    {
      get { return _WeaponTipPos; }
      set { _WeaponTipPos = value; }
    }
    private Vect3 _AttackerPos = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"AttackerPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Vect3 AttackerPos
    {
      get { return _AttackerPos; }
      set { _AttackerPos = value; }
    }
    /// <summary>
    /// Numbers 1 through 9 are all in use in this class, so a new member here needs a number above
    /// 9.
    /// </summary>
    private Vect3 _ChestCollisionPos = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ChestCollisionPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Vect3 ChestCollisionPos
    {
      get { return _ChestCollisionPos; }
      set { _ChestCollisionPos = value; }
    }
    private Vect3 _HeadCollisionPos = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"HeadCollisionPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Vect3 HeadCollisionPos
    {
      get { return _HeadCollisionPos; }
      set { _HeadCollisionPos = value; }
    }
    /// <summary>
    /// FrameNotActive is the default State, so frames in that state carry no State bytes and decode
    /// back to FrameNotActive.
    /// </summary>
    private MoveFrameState _State = MoveFrameState.FrameNotActive;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MoveFrameState.FrameNotActive)]
    public MoveFrameState State
    {
      get { return _State; }
      set { _State = value; }
    }
    private AnimationId _AnimId = AnimationId.AnimNoneId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"AnimId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(AnimationId.AnimNoneId)]
    public AnimationId AnimId
    {
      get { return _AnimId; }
      set { _AnimId = value; }
    }
    /// <summary>
    /// Only a true IsInTransition is written; false is omitted and reads back as false.
    /// </summary>
    private bool _IsInTransition = false;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"IsInTransition", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsInTransition
    {
      get { return _IsInTransition; }
      set { _IsInTransition = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Three-component float vector whose axes are each omitted when zero. A non-null Vect3 of (0, 0,
  /// 0) is still written by its parent as a zero-length nested message, so it reads back as an
  /// all-zero Vect3 rather than null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Vect3")]
  public class Vect3 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Example: X = 1.0f writes key byte 13 (1 &lt;&lt; 3 | 5) plus four bytes; Y and Z use key
    /// bytes 21 and 29.
    /// </summary>
    private float _X = 0f;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"X", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float X
    {
      get { return _X; }
      set { _X = value; }
    }
    private float _Y = 0f;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    private float _Z = 0f;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float Z
    {
      get { return _Z; }
      set { _Z = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single-string command carrying PacketId under field 1. An empty PacketId is omitted, so with
  /// no extension data the message body is zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommandBuyMoney")]
  public class CommandBuyMoney : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _PacketId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PacketId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PacketId
    {
      get { return _PacketId; }
      set { _PacketId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Counters for wins, battles and streaks, plus per-style-group wins. Numbers start at 3 and skip
  /// 5, 6 and 13, so values sent under 1, 2, 5, 6 or 13 are kept only as extension data and bind to
  /// no property.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WinStatistics")]
  public class WinStatistics : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Every integer here is a varint-encoded int32 defaulting to zero: zero counts are omitted and
    /// read back as 0. Nothing in this class relates one counter to another.
    /// </summary>
    private int _WinsInTournament = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"WinsInTournament", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int WinsInTournament
    {
      get { return _WinsInTournament; }
      set { _WinsInTournament = value; }
    }
    /// <summary>
    /// Get-only list filled in place on read. Entries are appended in wire order, and nothing here
    /// merges entries that share a StyleGroupId.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WinWithStyleGroup> _WinsWithStyleGroup = new global::System.Collections.Generic.List<WinWithStyleGroup>();
    [global::ProtoBuf.ProtoMember(4, Name=@"WinsWithStyleGroup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WinWithStyleGroup> WinsWithStyleGroup
    {
      get { return _WinsWithStyleGroup; }
    }

    /// <summary>
    /// MaxWinStreak and CurrentWinStreak are independent stored values; no code in this class
    /// updates one from the other.
    /// </summary>
    private int _MaxWinStreak = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"MaxWinStreak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int MaxWinStreak
    {
      get { return _MaxWinStreak; }
      set { _MaxWinStreak = value; }
    }
    private int _CurrentWinStreak = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"CurrentWinStreak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CurrentWinStreak
    {
      get { return _CurrentWinStreak; }
      set { _CurrentWinStreak = value; }
    }
    private int _WinsInPVP = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"WinsInPVP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int WinsInPVP
    {
      get { return _WinsInPVP; }
      set { _WinsInPVP = value; }
    }
    private int _WinsInPVE = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"WinsInPVE", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int WinsInPVE
    {
      get { return _WinsInPVE; }
      set { _WinsInPVE = value; }
    }
    private int _TotalPVPBattles = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"TotalPVPBattles", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TotalPVPBattles
    {
      get { return _TotalPVPBattles; }
      set { _TotalPVPBattles = value; }
    }
    private int _TotalPVEBattles = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"TotalPVEBattles", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TotalPVEBattles
    {
      get { return _TotalPVEBattles; }
      set { _TotalPVEBattles = value; }
    }
    /// <summary>
    /// Stored under number 14; only true is written.
    /// </summary>
    private bool _StatisticsResetShowed = false;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"StatisticsResetShowed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool StatisticsResetShowed
    {
      get { return _StatisticsResetShowed; }
      set { _StatisticsResetShowed = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Money and experience totals plus two lists of NameCountStruct entries, numbered 1 through 4
  /// with no gaps.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerStatistics")]
  public class PlayerStatistics : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// TotalMoney and TotalExperience are signed 32-bit varints. Zero is omitted, and a negative
    /// value costs ten bytes on the wire.
    /// </summary>
    private int _TotalMoney = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TotalMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TotalMoney
    {
      get { return _TotalMoney; }
      set { _TotalMoney = value; }
    }
    private int _TotalExperience = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"TotalExperience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TotalExperience
    {
      get { return _TotalExperience; }
      set { _TotalExperience = value; }
    }
    /// <summary>
    /// Styles and Weapons are separate get-only lists under fields 3 and 4. Both start empty, are
    /// appended to on read, and write nothing when empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NameCountStruct> _Styles = new global::System.Collections.Generic.List<NameCountStruct>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Styles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NameCountStruct> Styles
    {
      get { return _Styles; }
    }

    private readonly global::System.Collections.Generic.List<NameCountStruct> _Weapons = new global::System.Collections.Generic.List<NameCountStruct>();
    [global::ProtoBuf.ProtoMember(4, Name=@"Weapons", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NameCountStruct> Weapons
    {
      get { return _Weapons; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One entry of WinStatistics.WinsWithStyleGroup, pairing a StyleGroupId string with an Amount.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WinWithStyleGroup")]
  public class WinWithStyleGroup : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An empty StyleGroupId is omitted on write, and it is also what a missing field decodes to.
    /// </summary>
    private string _StyleGroupId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"StyleGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string StyleGroupId
    {
      get { return _StyleGroupId; }
      set { _StyleGroupId = value; }
    }
    /// <summary>
    /// Amount 0 is omitted. An entry with an empty id and a zero amount therefore has an empty
    /// body, but it still takes one position in the parent's list, because a non-null nested
    /// message is always written.
    /// </summary>
    private int _Amount = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Amount
    {
      get { return _Amount; }
      set { _Amount = value; }
    }
    /// <summary>
    /// As in every class here, unknown fields seen on read are stored through this method and
    /// written out again when the object is serialized.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
