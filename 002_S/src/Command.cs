/*
 * Defines a protobuf-net message that carries a long timestamp, an int serial number and any
 * number of optional nested command messages, each bound to its own field tag. protobuf-net does
 * all reading and writing through the attributes. The class itself has only get/set pairs that
 * store whatever reference or value they are given. A caller sets the members it needs and leaves
 * the rest null or zero; protobuf-net then writes nothing for those. Fields whose tag matches no
 * member are kept in the extension object reached through GetExtensionObject, so they are written
 * out again when the instance is re-serialized.
 */
namespace S
{
  
  /// <summary>
  /// The message name given here appears only in schema text. The binary payload carries tags, wire
  /// types and values, never names, so renaming the class or any property keeps old payloads
  /// readable, while changing any tag number does not.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Command")]
  public class Command : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Starts null and stays null until protobuf-net asks for it with createIfMissing set. That
    /// happens when a payload holds a tag no member claims, for example tag 6, which no member here
    /// uses. The unknown bytes are stored here instead of raising an error.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// Starting at 0 matches the DefaultValue attribute, so a new instance and one decoded from a
    /// payload without tag 1 both read 0.
    /// </summary>
    private long _Timestamp = default(long);
    /// <summary>
    /// TwosComplement writes the long as a plain varint under key byte 0x08 (tag 1, wire type 0).
    /// For example, 1000 becomes 0xE8 0x07, while any negative value takes ten bytes because it is
    /// sign-extended to 64 bits. A value of 0 equals the default and is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long Timestamp
    {
      get { return _Timestamp; }
      // The setter does no range check, so any long, including negative values, is stored and
      // serialized as given.
      set { _Timestamp = value; }
    }

    /// <summary>
    /// Declared second but given tag 48. Readers match fields by tag, not by declaration position,
    /// so moving this member in the class changes nothing on the wire.
    /// </summary>
    private int _SerialNumber = default(int);
    /// <summary>
    /// Tag 48 needs a two-byte key: 48*8+0 = 384, written as 0x80 0x03. A value of 300 is written
    /// as 0xAC 0x02. Under TwosComplement, a negative int is sign-extended and also takes ten
    /// bytes, and 0 is omitted as the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name=@"SerialNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SerialNumber
    {
      get { return _SerialNumber; }
      set { _SerialNumber = value; }
    }

    /// <summary>
    /// Each nested-message member starts null, and a null member writes nothing. Null is therefore
    /// how a sender leaves a command out, and a receiver sees null for every tag absent from the
    /// payload.
    /// </summary>
    private CommandEnergySpend _CommandEnergySpend = null;
    /// <summary>
    /// Tag 2 with wire type 2 (length-delimited) gives key byte 0x12. A non-null instance whose own
    /// fields are all default is still written as key plus zero length, 0x12 0x00. Decoding that
    /// yields a non-null empty object, so null and empty stay distinguishable.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CommandEnergySpend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandEnergySpend CommandEnergySpend
    {
      get { return _CommandEnergySpend; }
      // The setter stores the reference itself, so later changes to that object are visible
      // through this Command. The object's state at the moment of serialization is what gets
      // written.
      set { _CommandEnergySpend = value; }
    }

    private CommandEnergyBuyFull _CommandEnergyBuyFull = null;
    /// <summary>
    /// Tag 3 gives key 0x1A. Keys fit in one byte only while tag*8+2 stays under 128, which holds
    /// for tags up to 15. Every member from tag 16 up to 84 needs a two-byte key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CommandEnergyBuyFull", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandEnergyBuyFull CommandEnergyBuyFull
    {
      get { return _CommandEnergyBuyFull; }
      set { _CommandEnergyBuyFull = value; }
    }

    private CommandDebugFullEnergy _CommandDebugFullEnergy = null;
    /// <summary>
    /// Tag 4, key 0x22. If a payload contains this tag twice, standard protobuf merge rules apply:
    /// the second occurrence is merged into the object built from the first rather than replacing
    /// it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"CommandDebugFullEnergy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandDebugFullEnergy CommandDebugFullEnergy
    {
      get { return _CommandDebugFullEnergy; }
      set { _CommandDebugFullEnergy = value; }
    }

    private CommandTournamentTryUpdate _CommandTournamentTryUpdate = null;
    /// <summary>
    /// Tag 5, key 0x2A. Tag 6 is not assigned to any member in this class. A payload carrying it
    /// still decodes, with those bytes kept in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"CommandTournamentTryUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandTournamentTryUpdate CommandTournamentTryUpdate
    {
      get { return _CommandTournamentTryUpdate; }
      set { _CommandTournamentTryUpdate = value; }
    }

    private CommandTournamentProcessResults _CommandTournamentProcessResults = null;
    /// <summary>
    /// Tag 7, key 0x3A. Tag 8 is unassigned, so the next member in tag order is tag 9.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"CommandTournamentProcessResults", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandTournamentProcessResults CommandTournamentProcessResults
    {
      get { return _CommandTournamentProcessResults; }
      set { _CommandTournamentProcessResults = value; }
    }

    private CommandPvpProcessResults _CommandPvpProcessResults = null;
    /// <summary>
    /// Tag 9, key 0x4A. Setting this to null before serializing drops it from the output entirely;
    /// no empty placeholder is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"CommandPvpProcessResults", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandPvpProcessResults CommandPvpProcessResults
    {
      get { return _CommandPvpProcessResults; }
      set { _CommandPvpProcessResults = value; }
    }

    private CommandReplacePveEvent _CommandReplacePveEvent = null;
    /// <summary>
    /// Tag 50 is declared between tags 9 and 10, but only declaration order puts it there. Its key
    /// is 50*8+2 = 402, written as 0x92 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"CommandReplacePveEvent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandReplacePveEvent CommandReplacePveEvent
    {
      get { return _CommandReplacePveEvent; }
      set { _CommandReplacePveEvent = value; }
    }

    private CommandSetActionActive _CommandSetActionActive = null;
    /// <summary>
    /// Tag 10, key 0x52. Tags 11 and 12 are unassigned here, so the next member uses 13.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"CommandSetActionActive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetActionActive CommandSetActionActive
    {
      get { return _CommandSetActionActive; }
      set { _CommandSetActionActive = value; }
    }

    private CommandSetGender _CommandSetGender = null;
    /// <summary>
    /// Tag 13, key 0x6A. Nothing in the class stops this and any other command member from being
    /// non-null together; every non-null member is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"CommandSetGender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetGender CommandSetGender
    {
      get { return _CommandSetGender; }
      set { _CommandSetGender = value; }
    }

    private CommandChangeCustomization _CommandChangeCustomization = null;
    /// <summary>
    /// Tag 14, key 0x72. DataFormat.Default on a class-typed member means protobuf-net writes it as
    /// a length-prefixed nested message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"CommandChangeCustomization", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandChangeCustomization CommandChangeCustomization
    {
      get { return _CommandChangeCustomization; }
      set { _CommandChangeCustomization = value; }
    }

    private CommandBuyProperty _CommandBuyProperty = null;
    /// <summary>
    /// Tag 15 is the last tag here with a one-byte key, 0x7A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"CommandBuyProperty", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandBuyProperty CommandBuyProperty
    {
      get { return _CommandBuyProperty; }
      set { _CommandBuyProperty = value; }
    }

    private CommandChangeWeapon _CommandChangeWeapon = null;
    /// <summary>
    /// Tag 16 is the first two-byte key: 16*8+2 = 130, written as 0x82 0x01. Each such member costs
    /// one extra byte of overhead when present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"CommandChangeWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandChangeWeapon CommandChangeWeapon
    {
      get { return _CommandChangeWeapon; }
      set { _CommandChangeWeapon = value; }
    }

    private CommandResetCampaignStep _CommandResetCampaignStep = null;
    /// <summary>
    /// Tag 17 gives key 138, written as 0x8A 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"CommandResetCampaignStep", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandResetCampaignStep CommandResetCampaignStep
    {
      get { return _CommandResetCampaignStep; }
      set { _CommandResetCampaignStep = value; }
    }

    /// <summary>
    /// The property type is NotificationContainer, not a type named after the member. protobuf-net
    /// decodes tag 18 into whatever type the property declares, so changing this type changes how
    /// the nested bytes are read.
    /// </summary>
    private NotificationContainer _CommandAddNewNotification = null;
    /// <summary>
    /// Tag 18 gives key 146, written as 0x92 0x01. Tags 19 to 21 are unassigned, and tag 22 is
    /// declared much further down.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"CommandAddNewNotification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NotificationContainer CommandAddNewNotification
    {
      get { return _CommandAddNewNotification; }
      set { _CommandAddNewNotification = value; }
    }

    private CommandRegistration _CommandRegistration = null;
    /// <summary>
    /// Tag 23 gives key 186, written as 0xBA 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"CommandRegistration", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandRegistration CommandRegistration
    {
      get { return _CommandRegistration; }
      set { _CommandRegistration = value; }
    }

    private CommandSetBanner _CommandSetBanner = null;
    /// <summary>
    /// Tag 24 gives key 194, written as 0xC2 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"CommandSetBanner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetBanner CommandSetBanner
    {
      get { return _CommandSetBanner; }
      set { _CommandSetBanner = value; }
    }

    private CommandCompleteQuest _CommandCompleteQuest = null;
    /// <summary>
    /// Tag 25 gives key 202, written as 0xCA 0x01. A receiver that checks several command members
    /// must expect more than one of them to be non-null in the same Command.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"CommandCompleteQuest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandCompleteQuest CommandCompleteQuest
    {
      get { return _CommandCompleteQuest; }
      set { _CommandCompleteQuest = value; }
    }

    private CommandIncreaseQuestCompletedNumber _CommandIncreaseQuestCompletedNumber = null;
    /// <summary>
    /// Tag 26 gives key 210, written as 0xD2 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"CommandIncreaseQuestCompletedNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandIncreaseQuestCompletedNumber CommandIncreaseQuestCompletedNumber
    {
      get { return _CommandIncreaseQuestCompletedNumber; }
      set { _CommandIncreaseQuestCompletedNumber = value; }
    }

    private CommandDeleteQuest _CommandDeleteQuest = null;
    /// <summary>
    /// Tag 27 gives key 218, written as 0xDA 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"CommandDeleteQuest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandDeleteQuest CommandDeleteQuest
    {
      get { return _CommandDeleteQuest; }
      set { _CommandDeleteQuest = value; }
    }

    private CommandQuestRegisterBattleAction _CommandQuestRegisterBattleAction = null;
    /// <summary>
    /// Tag 28 is unassigned, so this member takes 29: key 234, written as 0xEA 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"CommandQuestRegisterBattleAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandQuestRegisterBattleAction CommandQuestRegisterBattleAction
    {
      get { return _CommandQuestRegisterBattleAction; }
      set { _CommandQuestRegisterBattleAction = value; }
    }

    private CommandClearOldLevelId _CommandClearOldLevelId = null;
    /// <summary>
    /// Tag 30 gives key 242, written as 0xF2 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"CommandClearOldLevelId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClearOldLevelId CommandClearOldLevelId
    {
      get { return _CommandClearOldLevelId; }
      set { _CommandClearOldLevelId = value; }
    }

    private CommandSetPvpState _CommandSetPvpState = null;
    /// <summary>
    /// Tag 31 gives key 250, written as 0xFA 0x01. This is the last tag whose key has 0x01 as its
    /// second byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"CommandSetPvpState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetPvpState CommandSetPvpState
    {
      get { return _CommandSetPvpState; }
      set { _CommandSetPvpState = value; }
    }

    private CommandSetFacebookOpponentId _CommandSetFacebookOpponentId = null;
    /// <summary>
    /// Tag 32 gives key 258, written as 0x82 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"CommandSetFacebookOpponentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetFacebookOpponentId CommandSetFacebookOpponentId
    {
      get { return _CommandSetFacebookOpponentId; }
      set { _CommandSetFacebookOpponentId = value; }
    }

    private CommandSetStyle _CommandSetStyle = null;
    /// <summary>
    /// Tag 33 gives key 266, written as 0x8A 0x02. Tag 34 is unassigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"CommandSetStyle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetStyle CommandSetStyle
    {
      get { return _CommandSetStyle; }
      set { _CommandSetStyle = value; }
    }

    private CommandBuyMoney _CommandBuyMoney = null;
    /// <summary>
    /// Tag 35 gives key 282, written as 0x9A 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"CommandBuyMoney", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandBuyMoney CommandBuyMoney
    {
      get { return _CommandBuyMoney; }
      set { _CommandBuyMoney = value; }
    }

    private CommandTutorInfoPassed _CommandTutorInfoPassed = null;
    /// <summary>
    /// Tag 36 gives key 290, written as 0xA2 0x02. Tag 37 is unassigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"CommandTutorInfoPassed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandTutorInfoPassed CommandTutorInfoPassed
    {
      get { return _CommandTutorInfoPassed; }
      set { _CommandTutorInfoPassed = value; }
    }

    private CommanPvpUpdateTournament _CommanPvpUpdateTournament = null;
    /// <summary>
    /// The name string matches the property name exactly, spelling included. The name is only used
    /// for schema text, so the binary form depends on tag 38 alone, with key 306 written as 0xB2
    /// 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"CommanPvpUpdateTournament", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommanPvpUpdateTournament CommanPvpUpdateTournament
    {
      get { return _CommanPvpUpdateTournament; }
      set { _CommanPvpUpdateTournament = value; }
    }

    private CommandActionLearned _CommandActionLearned = null;
    /// <summary>
    /// Tag 40 gives key 322, written as 0xC2 0x02. Tag 39 is unassigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"CommandActionLearned", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandActionLearned CommandActionLearned
    {
      get { return _CommandActionLearned; }
      set { _CommandActionLearned = value; }
    }

    private CommandClubStartMission _CommandClubStartMission = null;
    /// <summary>
    /// Tag 41 gives key 330, written as 0xCA 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"CommandClubStartMission", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClubStartMission CommandClubStartMission
    {
      get { return _CommandClubStartMission; }
      set { _CommandClubStartMission = value; }
    }

    private CommandClubGiveRevenue _CommandClubGiveRevenue = null;
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"CommandClubGiveRevenue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClubGiveRevenue CommandClubGiveRevenue
    {
      get { return _CommandClubGiveRevenue; }
      set { _CommandClubGiveRevenue = value; }
    }

    private CommandClubCompleteMission _CommandClubCompleteMission = null;
    [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name=@"CommandClubCompleteMission", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClubCompleteMission CommandClubCompleteMission
    {
      get { return _CommandClubCompleteMission; }
      set { _CommandClubCompleteMission = value; }
    }

    private CommandClubUpdateAvailableMissions _CommandClubUpdateAvailableMissions = null;
    /// <summary>
    /// Tag 45 is declared before tag 44, which follows below. Decoding does not depend on
    /// declaration order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"CommandClubUpdateAvailableMissions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClubUpdateAvailableMissions CommandClubUpdateAvailableMissions
    {
      get { return _CommandClubUpdateAvailableMissions; }
      set { _CommandClubUpdateAvailableMissions = value; }
    }

    private CommandRegisterBlock _CommandRegisterBlock = null;
    /// <summary>
    /// Tag 44, declared after 45. Each tag number appears on exactly one member in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name=@"CommandRegisterBlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandRegisterBlock CommandRegisterBlock
    {
      get { return _CommandRegisterBlock; }
      set { _CommandRegisterBlock = value; }
    }

    private CommandFacebookLogin _CommandFacebookLogin = null;
    /// <summary>
    /// Tag 46 gives key 370, written as 0xF2 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name=@"CommandFacebookLogin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandFacebookLogin CommandFacebookLogin
    {
      get { return _CommandFacebookLogin; }
      set { _CommandFacebookLogin = value; }
    }

    private CommandClubRemoveMissionsWithFriends _CommandClubRemoveMissionsWithFriends = null;
    [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name=@"CommandClubRemoveMissionsWithFriends", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClubRemoveMissionsWithFriends CommandClubRemoveMissionsWithFriends
    {
      get { return _CommandClubRemoveMissionsWithFriends; }
      set { _CommandClubRemoveMissionsWithFriends = value; }
    }

    private CommandUnlockAll _CommandUnlockAll = null;
    /// <summary>
    /// Tag 22 is declared here, after members in the 40s, filling one of the low gaps. Its key,
    /// 178, is still two bytes: 0xB2 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"CommandUnlockAll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandUnlockAll CommandUnlockAll
    {
      get { return _CommandUnlockAll; }
      set { _CommandUnlockAll = value; }
    }

    private CommandRerollQuests _CommandRerollQuests = null;
    /// <summary>
    /// Tag 49 gives key 394, written as 0x8A 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name=@"CommandRerollQuests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandRerollQuests CommandRerollQuests
    {
      get { return _CommandRerollQuests; }
      set { _CommandRerollQuests = value; }
    }

    private CommandDebugDailyReward _CommandDebugDailyReward = null;
    /// <summary>
    /// Tag 61 is declared before 51. Between 51 and 61, only tag 59 is left unassigned. The key is
    /// 490, written as 0xEA 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(61, IsRequired = false, Name=@"CommandDebugDailyReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandDebugDailyReward CommandDebugDailyReward
    {
      get { return _CommandDebugDailyReward; }
      set { _CommandDebugDailyReward = value; }
    }

    private CommandSetEventTypePlayed _CommandSetEventTypePlayed = null;
    /// <summary>
    /// Tag 51 gives key 410, written as 0x9A 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"CommandSetEventTypePlayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetEventTypePlayed CommandSetEventTypePlayed
    {
      get { return _CommandSetEventTypePlayed; }
      set { _CommandSetEventTypePlayed = value; }
    }

    private CommandSetMenuVisited _CommandSetMenuVisited = null;
    [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name=@"CommandSetMenuVisited", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetMenuVisited CommandSetMenuVisited
    {
      get { return _CommandSetMenuVisited; }
      set { _CommandSetMenuVisited = value; }
    }

    private CommandSetStatisticFlag _CommandSetStatisticFlag = null;
    [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name=@"CommandSetStatisticFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetStatisticFlag CommandSetStatisticFlag
    {
      get { return _CommandSetStatisticFlag; }
      set { _CommandSetStatisticFlag = value; }
    }

    private CommandSetTierUnlockSequence _CommandSetTierUnlockSequence = null;
    [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name=@"CommandSetTierUnlockSequence", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetTierUnlockSequence CommandSetTierUnlockSequence
    {
      get { return _CommandSetTierUnlockSequence; }
      set { _CommandSetTierUnlockSequence = value; }
    }

    private CommandGetQuestRevenue _CommandGetQuestRevenue = null;
    [global::ProtoBuf.ProtoMember(55, IsRequired = false, Name=@"CommandGetQuestRevenue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandGetQuestRevenue CommandGetQuestRevenue
    {
      get { return _CommandGetQuestRevenue; }
      set { _CommandGetQuestRevenue = value; }
    }

    private CommandRefreshCampaignEvents _CommandRefreshCampaignEvents = null;
    [global::ProtoBuf.ProtoMember(56, IsRequired = false, Name=@"CommandRefreshCampaignEvents", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandRefreshCampaignEvents CommandRefreshCampaignEvents
    {
      get { return _CommandRefreshCampaignEvents; }
      set { _CommandRefreshCampaignEvents = value; }
    }

    private CommandClaimDailyReward _CommandClaimDailyReward = null;
    [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name=@"CommandClaimDailyReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandClaimDailyReward CommandClaimDailyReward
    {
      get { return _CommandClaimDailyReward; }
      set { _CommandClaimDailyReward = value; }
    }

    private CommandRegisterSuperFastAttack _CommandRegisterSuperFastAttack = null;
    /// <summary>
    /// Tag 58 gives key 466, written as 0xD2 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(58, IsRequired = false, Name=@"CommandRegisterSuperFastAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandRegisterSuperFastAttack CommandRegisterSuperFastAttack
    {
      get { return _CommandRegisterSuperFastAttack; }
      set { _CommandRegisterSuperFastAttack = value; }
    }

    private CommandSetLastVisitedTournamentId _CommandSetLastVisitedTournamentId = null;
    /// <summary>
    /// Tag 60 follows 58. Tag 59 is the number skipped between them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(60, IsRequired = false, Name=@"CommandSetLastVisitedTournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetLastVisitedTournamentId CommandSetLastVisitedTournamentId
    {
      get { return _CommandSetLastVisitedTournamentId; }
      set { _CommandSetLastVisitedTournamentId = value; }
    }

    private CommandSetItemSpotted _CommandSetItemSpotted = null;
    /// <summary>
    /// Tag 62. From here through tag 75, the numbers run without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoMember(62, IsRequired = false, Name=@"CommandSetItemSpotted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetItemSpotted CommandSetItemSpotted
    {
      get { return _CommandSetItemSpotted; }
      set { _CommandSetItemSpotted = value; }
    }

    private CommandInviteFriendToClub _CommandInviteFriendToClub = null;
    [global::ProtoBuf.ProtoMember(63, IsRequired = false, Name=@"CommandInviteFriendToClub", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandInviteFriendToClub CommandInviteFriendToClub
    {
      get { return _CommandInviteFriendToClub; }
      set { _CommandInviteFriendToClub = value; }
    }

    private CommandCheckClubFriendsCount _CommandCheckClubFriendsCount = null;
    /// <summary>
    /// Tag 64 gives key 514, written as 0x82 0x04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(64, IsRequired = false, Name=@"CommandCheckClubFriendsCount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandCheckClubFriendsCount CommandCheckClubFriendsCount
    {
      get { return _CommandCheckClubFriendsCount; }
      set { _CommandCheckClubFriendsCount = value; }
    }

    private CommandCompleteQuestUseFocus _CommandCompleteQuestUseFocus = null;
    [global::ProtoBuf.ProtoMember(65, IsRequired = false, Name=@"CommandCompleteQuestUseFocus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandCompleteQuestUseFocus CommandCompleteQuestUseFocus
    {
      get { return _CommandCompleteQuestUseFocus; }
      set { _CommandCompleteQuestUseFocus = value; }
    }

    private CommandRegisterQuestNonStopAttack _CommandRegisterQuestNonStopAttack = null;
    [global::ProtoBuf.ProtoMember(66, IsRequired = false, Name=@"CommandRegisterQuestNonStopAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandRegisterQuestNonStopAttack CommandRegisterQuestNonStopAttack
    {
      get { return _CommandRegisterQuestNonStopAttack; }
      set { _CommandRegisterQuestNonStopAttack = value; }
    }

    private CommandSetColor _CommandSetColor = null;
    [global::ProtoBuf.ProtoMember(67, IsRequired = false, Name=@"CommandSetColor", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandSetColor CommandSetColor
    {
      get { return _CommandSetColor; }
      set { _CommandSetColor = value; }
    }

    private CommandProcessStateVersion _CommandProcessStateVersion = null;
    /// <summary>
    /// Tag 68 gives key 546, written as 0xA2 0x04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(68, IsRequired = false, Name=@"CommandProcessStateVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandProcessStateVersion CommandProcessStateVersion
    {
      get { return _CommandProcessStateVersion; }
      set { _CommandProcessStateVersion = value; }
    }

    private CommandResetEnergySpentTimestamp _CommandResetEnergySpentTimestamp = null;
    [global::ProtoBuf.ProtoMember(69, IsRequired = false, Name=@"CommandResetEnergySpentTimestamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandResetEnergySpentTimestamp CommandResetEnergySpentTimestamp
    {
      get { return _CommandResetEnergySpentTimestamp; }
      set { _CommandResetEnergySpentTimestamp = value; }
    }

    private CommandOverrideUserId _CommandOverrideUserId = null;
    /// <summary>
    /// Tag 70 gives key 562, written as 0xB2 0x04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(70, IsRequired = false, Name=@"CommandOverrideUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandOverrideUserId CommandOverrideUserId
    {
      get { return _CommandOverrideUserId; }
      set { _CommandOverrideUserId = value; }
    }

    private CommandResetShowed _CommandResetShowed = null;
    [global::ProtoBuf.ProtoMember(71, IsRequired = false, Name=@"CommandResetShowed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandResetShowed CommandResetShowed
    {
      get { return _CommandResetShowed; }
      set { _CommandResetShowed = value; }
    }

    private CommandMkTowerStarted _CommandMkTowerStarted = null;
    [global::ProtoBuf.ProtoMember(72, IsRequired = false, Name=@"CommandMkTowerStarted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMkTowerStarted CommandMkTowerStarted
    {
      get { return _CommandMkTowerStarted; }
      set { _CommandMkTowerStarted = value; }
    }

    private CommandGetEnergy _CommandGetEnergy = null;
    [global::ProtoBuf.ProtoMember(73, IsRequired = false, Name=@"CommandGetEnergy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandGetEnergy CommandGetEnergy
    {
      get { return _CommandGetEnergy; }
      set { _CommandGetEnergy = value; }
    }

    private CommandMkBattleStarted _CommandMkBattleStarted = null;
    [global::ProtoBuf.ProtoMember(74, IsRequired = false, Name=@"CommandMkBattleStarted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMkBattleStarted CommandMkBattleStarted
    {
      get { return _CommandMkBattleStarted; }
      set { _CommandMkBattleStarted = value; }
    }

    private CommandEnteredLeaderboardScreen _CommandEnteredLeaderboardScreen = null;
    /// <summary>
    /// Tag 75 gives key 602, written as 0xDA 0x04. Tag 76 is unassigned, so the next member is 77.
    /// </summary>
    [global::ProtoBuf.ProtoMember(75, IsRequired = false, Name=@"CommandEnteredLeaderboardScreen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandEnteredLeaderboardScreen CommandEnteredLeaderboardScreen
    {
      get { return _CommandEnteredLeaderboardScreen; }
      set { _CommandEnteredLeaderboardScreen = value; }
    }

    private CommandAdvertisementForMkEnergy _CommandAdvertisementForMkEnergy = null;
    /// <summary>
    /// Tag 77 gives key 618, written as 0xEA 0x04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(77, IsRequired = false, Name=@"CommandAdvertisementForMkEnergy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandAdvertisementForMkEnergy CommandAdvertisementForMkEnergy
    {
      get { return _CommandAdvertisementForMkEnergy; }
      set { _CommandAdvertisementForMkEnergy = value; }
    }

    private CommandRemoveNotificationToIndex _CommandRemoveNotificationToIndex = null;
    [global::ProtoBuf.ProtoMember(78, IsRequired = false, Name=@"CommandRemoveNotificationToIndex", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandRemoveNotificationToIndex CommandRemoveNotificationToIndex
    {
      get { return _CommandRemoveNotificationToIndex; }
      set { _CommandRemoveNotificationToIndex = value; }
    }

    private CommandPlayerRegistrationDate _CommandPlayerRegistrationDate = null;
    [global::ProtoBuf.ProtoMember(79, IsRequired = false, Name=@"CommandPlayerRegistrationDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandPlayerRegistrationDate CommandPlayerRegistrationDate
    {
      get { return _CommandPlayerRegistrationDate; }
      set { _CommandPlayerRegistrationDate = value; }
    }

    private CommandCleanPlayerFightStaticTier _CommandCleanPlayerFightStaticTier = null;
    /// <summary>
    /// Tag 80 gives key 642, written as 0x82 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(80, IsRequired = false, Name=@"CommandCleanPlayerFightStaticTier", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandCleanPlayerFightStaticTier CommandCleanPlayerFightStaticTier
    {
      get { return _CommandCleanPlayerFightStaticTier; }
      set { _CommandCleanPlayerFightStaticTier = value; }
    }

    private CommandMessageEventReceived _CommandMessageEventReceived = null;
    [global::ProtoBuf.ProtoMember(81, IsRequired = false, Name=@"CommandMessageEventReceived", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandMessageEventReceived CommandMessageEventReceived
    {
      get { return _CommandMessageEventReceived; }
      set { _CommandMessageEventReceived = value; }
    }

    private CommandPlayGamesLogin _CommandPlayGamesLogin = null;
    [global::ProtoBuf.ProtoMember(82, IsRequired = false, Name=@"CommandPlayGamesLogin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandPlayGamesLogin CommandPlayGamesLogin
    {
      get { return _CommandPlayGamesLogin; }
      set { _CommandPlayGamesLogin = value; }
    }

    private CommandGameCenterLogin _CommandGameCenterLogin = null;
    [global::ProtoBuf.ProtoMember(83, IsRequired = false, Name=@"CommandGameCenterLogin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandGameCenterLogin CommandGameCenterLogin
    {
      get { return _CommandGameCenterLogin; }
      set { _CommandGameCenterLogin = value; }
    }

    private CommandNewLevelAnimationPassed _CommandNewLevelAnimationPassed = null;
    /// <summary>
    /// Tag 84 is the highest tag in the class, with key 674 written as 0xA2 0x05. A new member
    /// needs a tag not used here: either above 84, or one of 6, 8, 11, 12, 19, 20, 21, 28, 34, 37,
    /// 39, 59 or 76. Taking a gap number means stored payloads that already carry that tag will
    /// decode into the new member instead of the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(84, IsRequired = false, Name=@"CommandNewLevelAnimationPassed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommandNewLevelAnimationPassed CommandNewLevelAnimationPassed
    {
      get { return _CommandNewLevelAnimationPassed; }
      set { _CommandNewLevelAnimationPassed = value; }
    }

    /// <summary>
    /// Implements IExtensible explicitly, so it is reachable only through an IExtensible reference.
    /// It passes extensionObject by ref so the protobuf-net helper can create an extension and
    /// store it in the field when createIfMissing is true. When createIfMissing is false and no
    /// extension exists yet, the field stays null and null is returned.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
