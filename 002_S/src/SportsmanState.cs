/*
 * Defines a player's saved game state as protobuf-net contracts: SportsmanState is the root
 * message and refers to OnTierFightStatistics, StyleGroupState and PvpState as nested messages
 * through fields 71, 32 and 22. Each member's field number identifies it on the wire, not its
 * declaration order or property name, so these numbers must stay stable. Scalars pair an
 * initializer with a matching DefaultValue, so a default value is left out of the stream and the
 * initializer restores it on read. Lists are readonly and have no setters, so the serializer fills
 * them in place. Every class keeps unrecognized fields in a private extension object, which
 * carries them through a read-modify-write cycle.
 */
namespace S
{
  /// <summary>
  /// The contract Name sets the message name used in generated .proto schemas and does not change
  /// the binary encoding. Serializable separately opts the private fields into .NET runtime
  /// serialization, which is a different path from the protobuf one.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"SportsmanState")]
  public class SportsmanState : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Filled by protobuf-net with any field numbers this class does not declare. It is written
    /// back out when the object is serialized again, so data produced under a wider schema passes
    /// through unchanged. It stays null until an unknown field is read or an extension is requested
    /// with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// The list is created once with the object and never replaced. Deserializing into an existing
    /// instance appends to it, following protobuf's rule that repeated fields concatenate on merge.
    /// For example, merging a stream with two actions into an instance that already holds three
    /// leaves five. Call Clear first if replacement is intended.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleActionState> _OpenedActions = new global::System.Collections.Generic.List<BattleActionState>();
    /// <summary>
    /// Field 1 as a repeated embedded message: each BattleActionState is written as its own
    /// length-prefixed entry under this tag, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"OpenedActions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleActionState> OpenedActions
    {
      // Because there is no setter, callers edit the list through Add, Remove or Clear. An empty
      // list writes nothing, and reading it back yields an empty list, never null.
      get { return _OpenedActions; }
    }
  
    /// <summary>
    /// The initializer and the DefaultValue attribute name the same enum member, and the round trip
    /// depends on that match. A Character equal to the default is omitted when written, and on read
    /// the missing field falls back to this initializer. If only one of the two were changed, a
    /// player holding the attribute's value would come back holding the initializer's value.
    /// </summary>
    private PlayerChar _Character = PlayerChar.Shemale;
    /// <summary>
    /// TwosComplement encodes the enum's integer as a plain varint. Non-negative values up to 127
    /// take one byte, and any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Character", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PlayerChar.Shemale)]
    public PlayerChar Character
    {
      get { return _Character; }
      set { _Character = value; }
    }
    private readonly global::System.Collections.Generic.List<CampaignLevelState> _Levels = new global::System.Collections.Generic.List<CampaignLevelState>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"Levels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CampaignLevelState> Levels
    {
      get { return _Levels; }
    }
  
    /// <summary>
    /// A null nested message is not written, and it stays null after reading a stream that lacks
    /// field 4. Code reading Energy must handle null. An assigned EnergyState, even one with every
    /// member at its default, is written as a present, zero-length entry and comes back non-null.
    /// </summary>
    private EnergyState _Energy = null;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"Energy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public EnergyState Energy
    {
      get { return _Energy; }
      set { _Energy = value; }
    }
    private EnergyState _PVPEnergy = null;
    /// <summary>
    /// Field 21 sits between fields 4 and 55 in the declarations. Placement in the class has no
    /// effect on the wire, so new members may go anywhere as long as their number is not already
    /// used in this contract.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"PVPEnergy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public EnergyState PVPEnergy
    {
      get { return _PVPEnergy; }
      set { _PVPEnergy = value; }
    }
    /// <summary>
    /// The four EnergyState slots (fields 4, 21, 55 and 59) share one type but are separate
    /// instances. Changing one never affects the others, and each can be null on its own.
    /// </summary>
    private EnergyState _MkEnergy = null;
    [global::ProtoBuf.ProtoMemberAttribute(55, IsRequired = false, Name=@"MkEnergy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public EnergyState MkEnergy
    {
      get { return _MkEnergy; }
      set { _MkEnergy = value; }
    }
    private EnergyState _AdvertisementEnergy = null;
    [global::ProtoBuf.ProtoMemberAttribute(59, IsRequired = false, Name=@"AdvertisementEnergy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public EnergyState AdvertisementEnergy
    {
      get { return _AdvertisementEnergy; }
      set { _AdvertisementEnergy = value; }
    }
    /// <summary>
    /// Zero is the default and is not written. Because this is a plain varint, a negative seed such
    /// as -1 costs ten bytes on the wire.
    /// </summary>
    private int _RandomSeed = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"RandomSeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RandomSeed
    {
      get { return _RandomSeed; }
      set { _RandomSeed = value; }
    }
    private PvpTournamentData _TournamentData = null;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"TournamentData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PvpTournamentData TournamentData
    {
      get { return _TournamentData; }
      set { _TournamentData = value; }
    }
    private EloPlayer _TournamentRating = null;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"TournamentRating", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public EloPlayer TournamentRating
    {
      get { return _TournamentRating; }
      set { _TournamentRating = value; }
    }
    /// <summary>
    /// A UserId of 0 is indistinguishable from an absent field after a round trip, since both read
    /// back as 0.
    /// </summary>
    private int _UserId = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    private int _Ingame = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"Ingame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Ingame
    {
      get { return _Ingame; }
      set { _Ingame = value; }
    }
    private int _IngameInapp = default(int);
    /// <summary>
    /// Field 37 is declared next to Ingame (field 9) but is an independent counter. Nothing in this
    /// class keeps the two in any relation, so any rule linking them is up to the callers.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = false, Name=@"IngameInapp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int IngameInapp
    {
      get { return _IngameInapp; }
      set { _IngameInapp = value; }
    }
    private int _Real = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"Real", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Real
    {
      get { return _Real; }
      set { _Real = value; }
    }
    /// <summary>
    /// RealInapp (field 38) pairs with Real (field 10) the same way IngameInapp pairs with Ingame:
    /// two separate ints with no shared logic in this class.
    /// </summary>
    private int _RealInapp = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = false, Name=@"RealInapp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RealInapp
    {
      get { return _RealInapp; }
      set { _RealInapp = value; }
    }
    private int _TowerMoney = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(57, IsRequired = false, Name=@"TowerMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TowerMoney
    {
      get { return _TowerMoney; }
      set { _TowerMoney = value; }
    }
    private int _TowerMoneInapp = default(int);
    /// <summary>
    /// The property keeps the spelling TowerMoneInapp. Renaming the C# property would not alter the
    /// wire data, which is keyed by field 58, but it would change the schema name emitted from the
    /// Name argument.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(58, IsRequired = false, Name=@"TowerMoneInapp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TowerMoneInapp
    {
      get { return _TowerMoneInapp; }
      set { _TowerMoneInapp = value; }
    }
    private int _Experience = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"Experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Experience
    {
      get { return _Experience; }
      set { _Experience = value; }
    }
    /// <summary>
    /// Repeated field 12 of CustomizationPartState messages. Duplicates are not filtered here, so
    /// two entries for the same part would both be stored and both serialized.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CustomizationPartState> _Customization = new global::System.Collections.Generic.List<CustomizationPartState>();
    [global::ProtoBuf.ProtoMemberAttribute(12, Name=@"Customization", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CustomizationPartState> Customization
    {
      get { return _Customization; }
    }
  
    /// <summary>
    /// A plain List&lt;string&gt;, so insertion order and duplicates are preserved exactly. Any
    /// membership test is a linear scan, and a set-like meaning has to be kept by callers.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _OwnedProperty = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(13, Name=@"OwnedProperty", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> OwnedProperty
    {
      get { return _OwnedProperty; }
    }
  
    private readonly global::System.Collections.Generic.List<string> _UnlockedLockers = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(28, Name=@"UnlockedLockers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> UnlockedLockers
    {
      get { return _UnlockedLockers; }
    }
  
    /// <summary>
    /// The empty string is the default and is not written. A stored "" and a never-set weapon
    /// therefore read back identically.
    /// </summary>
    private string _EquippedWeapon = "";
    [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"EquippedWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string EquippedWeapon
    {
      get { return _EquippedWeapon; }
      set { _EquippedWeapon = value; }
    }
    private readonly global::System.Collections.Generic.List<NotificationContainer> _ActiveNotifications = new global::System.Collections.Generic.List<NotificationContainer>();
    [global::ProtoBuf.ProtoMemberAttribute(15, Name=@"ActiveNotifications", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NotificationContainer> ActiveNotifications
    {
      get { return _ActiveNotifications; }
    }
  
    /// <summary>
    /// Name, Country and Banner share the same empty-string default handling. Only non-empty values
    /// occupy space in the stream.
    /// </summary>
    private string _Name = "";
    [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private string _Country = "";
    [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"Country", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Country
    {
      get { return _Country; }
      set { _Country = value; }
    }
    private string _HomeCountry = "";
    /// <summary>
    /// Field 75 is the highest number in this class. It is declared beside Country (field 17) but
    /// is read and written independently of it.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(75, IsRequired = false, Name=@"HomeCountry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string HomeCountry
    {
      get { return _HomeCountry; }
      set { _HomeCountry = value; }
    }
    private string _Banner = "";
    [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name=@"Banner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Banner
    {
      get { return _Banner; }
      set { _Banner = value; }
    }
    /// <summary>
    /// The property has the same name as its element type. C# resolves QuestState as the type in
    /// type positions and as this property in member-access positions inside the class, so static
    /// members of the QuestState type need qualification when used here.
    /// </summary>
    private readonly global::System.Collections.Generic.List<QuestState> _QuestState = new global::System.Collections.Generic.List<QuestState>();
    [global::ProtoBuf.ProtoMemberAttribute(19, Name=@"QuestState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<QuestState> QuestState
    {
      get { return _QuestState; }
    }
  
    /// <summary>
    /// QuestLogicData, PvpState, WinStatistics, PlayerStatistics and MkTowerState also reuse their
    /// type names as property names and default to null. Each needs a null check before use after
    /// deserialization.
    /// </summary>
    private QuestLogicData _QuestLogicData = null;
    [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name=@"QuestLogicData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public QuestLogicData QuestLogicData
    {
      get { return _QuestLogicData; }
      set { _QuestLogicData = value; }
    }
    /// <summary>
    /// Points to the PvpState class defined at the end of this file. A non-null but empty PvpState
    /// is still written as a zero-length field 22, so after a round trip it stays distinct from
    /// null.
    /// </summary>
    private PvpState _PvpState = null;
    [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name=@"PvpState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PvpState PvpState
    {
      get { return _PvpState; }
      set { _PvpState = value; }
    }
    private string _LastVisitedTournamentId = "";
    [global::ProtoBuf.ProtoMemberAttribute(49, IsRequired = false, Name=@"LastVisitedTournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string LastVisitedTournamentId
    {
      get { return _LastVisitedTournamentId; }
      set { _LastVisitedTournamentId = value; }
    }
    private string _CurrentTournamentId = "";
    [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name=@"CurrentTournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string CurrentTournamentId
    {
      get { return _CurrentTournamentId; }
      set { _CurrentTournamentId = value; }
    }
    /// <summary>
    /// An int in field 24, separate from the EloPlayer held in TournamentRating (field 7). The two
    /// values are not synchronized in this class.
    /// </summary>
    private int _CurrentTournamentPRating = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name=@"CurrentTournamentPRating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CurrentTournamentPRating
    {
      get { return _CurrentTournamentPRating; }
      set { _CurrentTournamentPRating = value; }
    }
    private int _ReachedTournamentStep = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name=@"ReachedTournamentStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ReachedTournamentStep
    {
      get { return _ReachedTournamentStep; }
      set { _ReachedTournamentStep = value; }
    }
    /// <summary>
    /// Stored as a 64-bit varint with default 0. A value of 0 is dropped on write, so it cannot be
    /// told apart from no tournament having begun.
    /// </summary>
    private long _CurrentTournamentBeginTimestamp = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name=@"CurrentTournamentBeginTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long CurrentTournamentBeginTimestamp
    {
      get { return _CurrentTournamentBeginTimestamp; }
      set { _CurrentTournamentBeginTimestamp = value; }
    }
    private string _FacebookOpponentId = "";
    [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = false, Name=@"FacebookOpponentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string FacebookOpponentId
    {
      get { return _FacebookOpponentId; }
      set { _FacebookOpponentId = value; }
    }
    /// <summary>
    /// The current-set identifier is a string key. An empty value is the default and is not
    /// serialized.
    /// </summary>
    private string _CurrentActionsSetId = "";
    [global::ProtoBuf.ProtoMemberAttribute(29, IsRequired = false, Name=@"CurrentActionsSetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string CurrentActionsSetId
    {
      get { return _CurrentActionsSetId; }
      set { _CurrentActionsSetId = value; }
    }
    /// <summary>
    /// TutorialSteps and LearnedActions are plain ints. Any bitwise or counting meaning is given to
    /// them only by callers, since this class neither validates nor interprets them.
    /// </summary>
    private int _TutorialSteps = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name=@"TutorialSteps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TutorialSteps
    {
      get { return _TutorialSteps; }
      set { _TutorialSteps = value; }
    }
    private int _LearnedActions = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name=@"LearnedActions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LearnedActions
    {
      get { return _LearnedActions; }
      set { _LearnedActions = value; }
    }
    private readonly global::System.Collections.Generic.List<StyleGroupState> _StyleGroupState = new global::System.Collections.Generic.List<StyleGroupState>();
    [global::ProtoBuf.ProtoMemberAttribute(32, Name=@"StyleGroupState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<StyleGroupState> StyleGroupState
    {
      get { return _StyleGroupState; }
    }
  
    private WinStatistics _WinStatistics = null;
    [global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = false, Name=@"WinStatistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public WinStatistics WinStatistics
    {
      get { return _WinStatistics; }
      set { _WinStatistics = value; }
    }
    private readonly global::System.Collections.Generic.List<ClubMissionState> _ClubMissionStates = new global::System.Collections.Generic.List<ClubMissionState>();
    [global::ProtoBuf.ProtoMemberAttribute(34, Name=@"ClubMissionStates", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClubMissionState> ClubMissionStates
    {
      get { return _ClubMissionStates; }
    }
  
    /// <summary>
    /// The property keeps the spelling ClubCompletedMisttions. Its entries are strings kept
    /// independent of ClubMissionStates (field 34), so a mission can appear in both lists without
    /// any check here.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _ClubCompletedMisttions = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(35, Name=@"ClubCompletedMisttions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> ClubCompletedMisttions
    {
      get { return _ClubCompletedMisttions; }
    }
  
    private string _FacebookId = "";
    [global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = false, Name=@"FacebookId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string FacebookId
    {
      get { return _FacebookId; }
      set { _FacebookId = value; }
    }
    private readonly global::System.Collections.Generic.List<CampaignEventType> _EventTypes = new global::System.Collections.Generic.List<CampaignEventType>();
    /// <summary>
    /// A repeated enum stored as varints. Packing is not requested, so each element is written with
    /// its own field-39 header. A list of three event types therefore produces three tagged
    /// entries.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(39, Name=@"EventTypes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<CampaignEventType> EventTypes
    {
      get { return _EventTypes; }
    }
  
    /// <summary>
    /// An int that is only stored here. Any incrementing is done by callers, and reaching
    /// int.MaxValue would wrap to int.MinValue under default unchecked arithmetic.
    /// </summary>
    private int _CommandSerialNumber = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = false, Name=@"CommandSerialNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CommandSerialNumber
    {
      get { return _CommandSerialNumber; }
      set { _CommandSerialNumber = value; }
    }
    /// <summary>
    /// Repeated field 41 of CampaignEventWeight messages, kept separate from EventTypes (field 39).
    /// Their lengths are not required to match by anything in this class.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CampaignEventWeight> _CampaignEventWeights = new global::System.Collections.Generic.List<CampaignEventWeight>();
    [global::ProtoBuf.ProtoMemberAttribute(41, Name=@"CampaignEventWeights", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CampaignEventWeight> CampaignEventWeights
    {
      get { return _CampaignEventWeights; }
    }
  
    private readonly global::System.Collections.Generic.List<string> _VisitedMenus = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(42, Name=@"VisitedMenus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> VisitedMenus
    {
      get { return _VisitedMenus; }
    }
  
    /// <summary>
    /// A repeated int written unpacked, one header per element. Negative flags cost ten bytes each
    /// under TwosComplement.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _StatisticFlags = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(43, Name=@"StatisticFlags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> StatisticFlags
    {
      get { return _StatisticFlags; }
    }
  
    private bool _IsUnlockTierSequenceActive = default(bool);
    /// <summary>
    /// Bool uses the default varint format, 0 or 1. False is the default and is omitted, so only a
    /// true value appears in the stream.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = false, Name=@"IsUnlockTierSequenceActive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsUnlockTierSequenceActive
    {
      get { return _IsUnlockTierSequenceActive; }
      set { _IsUnlockTierSequenceActive = value; }
    }
    private int _AchievementPoints = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(45, IsRequired = false, Name=@"AchievementPoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int AchievementPoints
    {
      get { return _AchievementPoints; }
      set { _AchievementPoints = value; }
    }
    /// <summary>
    /// DailyRewardTimestamp and DailyRewardIdx (fields 46 and 47) are stored independently. Both
    /// default to zero and are dropped from the stream when zero.
    /// </summary>
    private long _DailyRewardTimestamp = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(46, IsRequired = false, Name=@"DailyRewardTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long DailyRewardTimestamp
    {
      get { return _DailyRewardTimestamp; }
      set { _DailyRewardTimestamp = value; }
    }
    private int _DailyRewardIdx = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(47, IsRequired = false, Name=@"DailyRewardIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int DailyRewardIdx
    {
      get { return _DailyRewardIdx; }
      set { _DailyRewardIdx = value; }
    }
    private float _DifficultySkillPoints = default(float);
    /// <summary>
    /// FixedSize writes the float as four raw bytes rather than a varint. 0.0f matches the default
    /// and is omitted, while any other value always takes four bytes plus its header.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(48, IsRequired = false, Name=@"DifficultySkillPoints", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float DifficultySkillPoints
    {
      get { return _DifficultySkillPoints; }
      set { _DifficultySkillPoints = value; }
    }
    /// <summary>
    /// SpottedItems keeps order and duplicates like the other string lists. Appending the same id
    /// twice stores it twice.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _SpottedItems = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(50, Name=@"SpottedItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> SpottedItems
    {
      get { return _SpottedItems; }
    }
  
    private float _PvpSkillPoints = default(float);
    /// <summary>
    /// PvpSkillPoints follows the same four-byte fixed encoding and zero default as
    /// DifficultySkillPoints in field 48.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(51, IsRequired = false, Name=@"PvpSkillPoints", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float PvpSkillPoints
    {
      get { return _PvpSkillPoints; }
      set { _PvpSkillPoints = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _UsedCustomizationGroup = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// A repeated int written unpacked under field 52. The list does not deduplicate, so repeated
    /// group numbers are kept.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(52, Name=@"UsedCustomizationGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> UsedCustomizationGroup
    {
      get { return _UsedCustomizationGroup; }
    }
  
    private int _Version = default(int);
    /// <summary>
    /// An int stored with default 0, so a Version of 0 is not written and reads back as 0. Nothing
    /// in this class checks or migrates based on it.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(53, IsRequired = false, Name=@"Version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Version
    {
      get { return _Version; }
      set { _Version = value; }
    }
    private PlayerStatistics _PlayerStatistics = null;
    [global::ProtoBuf.ProtoMemberAttribute(54, IsRequired = false, Name=@"PlayerStatistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PlayerStatistics PlayerStatistics
    {
      get { return _PlayerStatistics; }
      set { _PlayerStatistics = value; }
    }
    private MkTowerState _MkTowerState = null;
    [global::ProtoBuf.ProtoMemberAttribute(56, IsRequired = false, Name=@"MkTowerState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MkTowerState MkTowerState
    {
      get { return _MkTowerState; }
      set { _MkTowerState = value; }
    }
    private long _RegistrationDate = default(long);
    /// <summary>
    /// Field 66 holds a 64-bit varint with default 0. The unit of the value is not fixed by this
    /// class.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(66, IsRequired = false, Name=@"RegistrationDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long RegistrationDate
    {
      get { return _RegistrationDate; }
      set { _RegistrationDate = value; }
    }
    private int _PlayerTotalFight = default(int);
    /// <summary>
    /// PlayerTotalFight is separate from OnTierFightStatistics.TotalFight in field 71. Updating one
    /// does not update the other.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(67, IsRequired = false, Name=@"PlayerTotalFight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerTotalFight
    {
      get { return _PlayerTotalFight; }
      set { _PlayerTotalFight = value; }
    }
    private OnTierFightStatistics _TierFightStatistics = null;
    /// <summary>
    /// Declared before Receptions (field 60) although it has a higher number. Declaration order has
    /// no bearing on encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(71, IsRequired = false, Name=@"TierFightStatistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OnTierFightStatistics TierFightStatistics
    {
      get { return _TierFightStatistics; }
      set { _TierFightStatistics = value; }
    }
    private readonly global::System.Collections.Generic.List<string> _Receptions = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(60, Name=@"Receptions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> Receptions
    {
      get { return _Receptions; }
    }
  
    /// <summary>
    /// Receptions and ReceivedMessageEvents are independent string lists with the same
    /// append-on-merge behavior as the other repeated fields.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _ReceivedMessageEvents = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMemberAttribute(72, Name=@"ReceivedMessageEvents", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> ReceivedMessageEvents
    {
      get { return _ReceivedMessageEvents; }
    }
  
    /// <summary>
    /// PlayGamesId, GameCenterId and FacebookId use the same empty-string default. Only a non-empty
    /// id is serialized.
    /// </summary>
    private string _PlayGamesId = "";
    [global::ProtoBuf.ProtoMemberAttribute(73, IsRequired = false, Name=@"PlayGamesId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PlayGamesId
    {
      get { return _PlayGamesId; }
      set { _PlayGamesId = value; }
    }
    private string _GameCenterId = "";
    [global::ProtoBuf.ProtoMemberAttribute(74, IsRequired = false, Name=@"GameCenterId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string GameCenterId
    {
      get { return _GameCenterId; }
      set { _GameCenterId = value; }
    }
    private bool _NewLevelUnlocked = default(bool);
    /// <summary>
    /// Field 76 as a bool. Only true is written, and a cleared flag simply disappears from the
    /// stream.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(76, IsRequired = false, Name=@"NewLevelUnlocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool NewLevelUnlocked
    {
      get { return _NewLevelUnlocked; }
      set { _NewLevelUnlocked = value; }
    }
    /// <summary>
    /// Explicit IExtensible implementation that hands the extensionObject field to protobuf-net by
    /// reference. This lets the library create and store the extension lazily when createIfMissing
    /// is true, and return the current value, possibly null, when it is false.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Nested message for field 71 of SportsmanState. It holds four int counters and follows the same
  /// default-omission rules as the root class.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"OnTierFightStatistics")]
  public class OnTierFightStatistics : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// TotalFight, WinFight and LoseFight have independent setters. No relation such as total
    /// equalling wins plus losses is enforced, so callers must keep any such rule themselves.
    /// </summary>
    private int _TotalFight = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"TotalFight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TotalFight
    {
      get { return _TotalFight; }
      set { _TotalFight = value; }
    }
    private int _WinFight = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"WinFight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int WinFight
    {
      get { return _WinFight; }
      set { _WinFight = value; }
    }
    private int _LoseFight = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"LoseFight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LoseFight
    {
      get { return _LoseFight; }
      set { _LoseFight = value; }
    }
    private int _TryBossWin = default(int);
    /// <summary>
    /// Field 4 is an int with default 0 that is omitted when zero, like the other counters in this
    /// message.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"TryBossWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TryBossWin
    {
      get { return _TryBossWin; }
      set { _TryBossWin = value; }
    }
    /// <summary>
    /// Same lazy extension hook as in SportsmanState, holding fields not declared in this message.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One entry of SportsmanState.StyleGroupState, keyed by a string id with an experience value.
  /// The containing list does not enforce unique ids, so a lookup must decide which duplicate wins.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"StyleGroupState")]
  public class StyleGroupState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _StyleGroupId = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"StyleGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string StyleGroupId
    {
      get { return _StyleGroupId; }
      set { _StyleGroupId = value; }
    }
    private int _Exp = default(int);
    /// <summary>
    /// Exp is a plain varint int with default 0. An entry whose Exp is 0 and whose id is empty
    /// serializes as a zero-length message, yet still occupies a slot in the parent list.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Exp
    {
      get { return _Exp; }
      set { _Exp = value; }
    }
    /// <summary>
    /// Keeps unknown fields for StyleGroupState entries, so each list element round-trips its own
    /// extensions.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps the opponent list so that SportsmanState can hold it as a single optional field 22. An
  /// instance with no opponents encodes to zero bytes of content but still marks field 22 as
  /// present.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"PvpState")]
  public class PvpState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// Readonly and without a setter, like the root class's lists, so merging appends opponents
    /// rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PvpOpponent> _Opponents = new global::System.Collections.Generic.List<PvpOpponent>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"Opponents", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PvpOpponent> Opponents
    {
      get { return _Opponents; }
    }
  
    /// <summary>
    /// Extension hook for PvpState, letting unknown fields written under this message survive a
    /// reserialization.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
