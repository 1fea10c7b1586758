#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace S {
  #region Messages

  [global::ProtoBuf.ProtoContract(Name=@"PvpOpponent")]
  [global::System.Serializable]
  public partial class PvpOpponent : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Stores any fields read from the wire whose tags this class does not declare, so they are
    /// written back out when the same instance is serialized again. It stays null until
    /// protobuf-net asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// PlayerId is field 1, written as a plain varint. The id 300 takes two bytes after the key
    /// byte 0x08, but any negative id takes ten, because TwosComplement does not zigzag-encode.
    /// Only the tag number identifies the field on the wire, so renaming the property or its Name
    /// string stays compatible, but renumbering does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerId {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }

    /// <summary>
    /// This initializer must equal the DefaultValue above. protobuf-net leaves out a value equal to
    /// that default when writing, and a reader that finds no field 1 keeps this initializer. If the
    /// two disagreed, a round-tripped 0 would come back as the initializer's value.
    /// </summary>
    private int _PlayerId = default(int);
    /// <summary>
    /// This is reachable only through the IExtensible interface. protobuf-net calls it with
    /// createIfMissing true when it must store an unknown field, and with false when it only needs
    /// stored ones. The helper creates the extension object lazily through the ref argument.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"QuestLogicData")]
  [global::System.Serializable]
  public partial class QuestLogicData : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The class is partial, so other files can add members to this message. A member added without
    /// a ProtoMember attribute is not serialized, because the contract maps only attributed
    /// members.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// LastGameResult is written under tag 1 as the enum's underlying integer in varint form. A
    /// draw is the default and is left off the wire, so a message holding a draw and one with no
    /// result decode the same way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"LastGameResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EloRatingGameResult.GameResultDraw)]
    public EloRatingGameResult LastGameResult {
      get { return _LastGameResult; }
      set { _LastGameResult = value; }
    }

    /// <summary>
    /// LastUsedAction defaults to BattleActionType.Null, so a record with no action writes nothing
    /// for tag 2. Together with a draw in field 1, the whole message serializes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"LastUsedAction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(BattleActionType.Null)]
    public BattleActionType LastUsedAction {
      get { return _LastUsedAction; }
      set { _LastUsedAction = value; }
    }

    /// <summary>
    /// Both initializers repeat the DefaultValue attributes above them. When a default changes,
    /// change the attribute and the initializer together.
    /// </summary>
    private EloRatingGameResult _LastGameResult = EloRatingGameResult.GameResultDraw;
    private BattleActionType _LastUsedAction = BattleActionType.Null;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandBatch")]
  [global::System.Serializable]
  public partial class CommandBatch : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The list is created once and never replaced, since the property has no setter. protobuf-net
    /// therefore adds decoded items to this instance, so deserializing into an object that already
    /// holds commands appends to them instead of replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Command> _commandsList = new global::System.Collections.Generic.List<Command>();
    /// <summary>
    /// This is repeated message field 1. Each Command is written as its own length-delimited entry
    /// with key 0x0A, in list order, and the reader restores that order. An empty list writes no
    /// bytes. Nested messages cannot be packed, so every entry carries its own key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"commandsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Command> commandsList { get { return _commandsList; } }

    /// <summary>
    /// State is an optional nested message at tag 2. A null value matches the DefaultValue and is
    /// skipped. A reader that sees no field 2 leaves State null, so code that consumes a batch has
    /// to handle a missing state.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SportsmanState State {
      get { return _State; }
      set { _State = value; }
    }
    private SportsmanState _State = null;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CommandCompleteQuest")]
  [global::System.Serializable]
  public partial class CommandCompleteQuest : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// QuestId travels as a length-delimited UTF-8 string under tag 1. The attribute and the
    /// initializer agree, so a value equal to the default is not written, and the reader restores
    /// it from the initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string QuestId {
      get { return _QuestId; }
      set { _QuestId = value; }
    }

    private string _QuestId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandIncreaseQuestCompletedNumber")]
  [global::System.Serializable]
  public partial class CommandIncreaseQuestCompletedNumber : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// QuestId here uses the same tag and format as the other single-string quest messages. Only
    /// Increment in field 2 gives this message extra content.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string QuestId {
      get { return _QuestId; }
      set { _QuestId = value; }
    }

    /// <summary>
    /// Increment is tag 2, written as a varint. A value of 5 becomes the two bytes 0x10 0x05, since
    /// the key is (2&lt;&lt;3)|0. A value of 0 is not written at all. A value of -1 costs eleven
    /// bytes, because TwosComplement sign-extends negatives to a ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Increment", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Increment {
      get { return _Increment; }
      set { _Increment = value; }
    }

    private string _QuestId = "";
    private int _Increment = default(int);
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandDeleteQuest")]
  [global::System.Serializable]
  public partial class CommandDeleteQuest : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// This message has the same wire shape as CommandCompleteQuest, CommandGetQuestRevenue and
    /// CommandBuyProperty: one string at tag 1. The bytes alone do not tell these messages apart,
    /// so the reader must know the type from context.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string QuestId {
      get { return _QuestId; }
      set { _QuestId = value; }
    }

    private string _QuestId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandSetPvpState")]
  [global::System.Serializable]
  public partial class CommandSetPvpState : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// PvpState is a nested message at tag 1, and null is its default. An empty CommandSetPvpState
    /// therefore decodes with PvpState set to null, not to an empty PvpState object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PvpState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PvpState PvpState {
      get { return _PvpState; }
      set { _PvpState = value; }
    }
    private PvpState _PvpState = null;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandGetQuestRevenue")]
  [global::System.Serializable]
  public partial class CommandGetQuestRevenue : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// QuestId is tag 1 as a length-delimited string, with the same default handling as the other
    /// quest messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string QuestId {
      get { return _QuestId; }
      set { _QuestId = value; }
    }

    private string _QuestId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandRefreshCampaignEvents")]
  [global::System.Serializable]
  public partial class CommandRefreshCampaignEvents : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message declares no fields. A fresh instance serializes to zero bytes, and any content
    /// it carries comes from unknown fields kept in this extension object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandTournamentTryUpdate")]
  [global::System.Serializable]
  public partial class CommandTournamentTryUpdate : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message has no declared fields either, so only its type carries meaning, apart from any
    /// stored unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandTournamentProcessResults")]
  [global::System.Serializable]
  public partial class CommandTournamentProcessResults : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// OpponentUid is a varint at tag 1. A uid of 0 equals the default and is not written, so the
    /// reader cannot tell it apart from a uid that was never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"OpponentUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int OpponentUid {
      get { return _OpponentUid; }
      set { _OpponentUid = value; }
    }

    /// <summary>
    /// Result is tag 2, with a draw as its default. A draw against opponent 0 therefore serializes
    /// to an empty message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EloRatingGameResult.GameResultDraw)]
    public EloRatingGameResult Result {
      get { return _Result; }
      set { _Result = value; }
    }

    private int _OpponentUid = default(int);
    private EloRatingGameResult _Result = EloRatingGameResult.GameResultDraw;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandPvpProcessResults")]
  [global::System.Serializable]
  public partial class CommandPvpProcessResults : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The eight fields are numbered 1 to 8 in declaration order. protobuf-net writes them in tag
    /// order and reads them in any order. Each field left at its default (a draw, 0, the default
    /// string or false) is skipped. A drawn match with every count at 0 thus serializes to zero
    /// bytes, apart from unknown fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(EloRatingGameResult.GameResultDraw)]
    public EloRatingGameResult Result {
      get { return _Result; }
      set { _Result = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PlayerHits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerHits {
      get { return _PlayerHits; }
      set { _PlayerHits = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"OpponentPoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int OpponentPoints {
      get { return _OpponentPoints; }
      set { _OpponentPoints = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"OpponentHits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int OpponentHits {
      get { return _OpponentHits; }
      set { _OpponentHits = value; }
    }

    /// <summary>
    /// CurrentLevel is the only length-delimited field in this message. It sits at tag 5 between
    /// integer fields, which the wire format allows, since each field carries its own wire type in
    /// its key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"CurrentLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string CurrentLevel {
      get { return _CurrentLevel; }
      set { _CurrentLevel = value; }
    }

    /// <summary>
    /// DefendActionUsed is a bool written as the varint 1 under key 0x30 when true. False is the
    /// default and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"DefendActionUsed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool DefendActionUsed {
      get { return _DefendActionUsed; }
      set { _DefendActionUsed = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Blocks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Blocks {
      get { return _Blocks; }
      set { _Blocks = value; }
    }

    /// <summary>
    /// PlayerPoints takes tag 8 even though it pairs with OpponentPoints at tag 3. Tag numbers only
    /// need to stay unique and unchanged, not grouped. Tags 1 to 15 all fit in a one-byte key, so
    /// tag 8 costs no more than tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"PlayerPoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerPoints {
      get { return _PlayerPoints; }
      set { _PlayerPoints = value; }
    }

    /// <summary>
    /// These initializers mirror the eight DefaultValue attributes one for one. A reader restores
    /// any field absent from the wire from these values.
    /// </summary>
    private EloRatingGameResult _Result = EloRatingGameResult.GameResultDraw;
    private int _PlayerHits = default(int);
    private int _OpponentPoints = default(int);
    private int _OpponentHits = default(int);
    private string _CurrentLevel = "";
    private bool _DefendActionUsed = default(bool);
    private int _Blocks = default(int);
    private int _PlayerPoints = default(int);
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandReplacePveEvent")]
  [global::System.Serializable]
  public partial class CommandReplacePveEvent : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// CurrentLevel is a string at tag 1 and the only field of this message. The default is not
    /// written, and the reader gets it back from the initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CurrentLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string CurrentLevel {
      get { return _CurrentLevel; }
      set { _CurrentLevel = value; }
    }

    private string _CurrentLevel = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandEnergySpend")]
  [global::System.Serializable]
  public partial class CommandEnergySpend : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Amount is tag 1 and EnergyType is tag 2 here, the reverse of CommandGetEnergy. The two
    /// messages' bytes are not interchangeable, even when they hold the same pair of values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Amount {
      get { return _Amount; }
      set { _Amount = value; }
    }

    /// <summary>
    /// EnergyType defaults to EnergyTypeStandard. Spending 10 from the standard type writes only
    /// field 1, as the bytes 0x08 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"EnergyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(S.EnergyType.EnergyTypeStandard)]
    public EnergyType EnergyType {
      get { return _EnergyType; }
      set { _EnergyType = value; }
    }

    private int _Amount = default(int);
    /// <summary>
    /// The namespace-qualified name refers to the enum type, not to the property of the same name
    /// declared in this class.
    /// </summary>
    private EnergyType _EnergyType = S.EnergyType.EnergyTypeStandard;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandEnergyBuyFull")]
  [global::System.Serializable]
  public partial class CommandEnergyBuyFull : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The only field is the energy type. A request for the standard type, which is the default,
    /// serializes to an empty message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"EnergyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(S.EnergyType.EnergyTypeStandard)]
    public EnergyType EnergyType {
      get { return _EnergyType; }
      set { _EnergyType = value; }
    }

    private EnergyType _EnergyType = S.EnergyType.EnergyTypeStandard;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandGetEnergy")]
  [global::System.Serializable]
  public partial class CommandGetEnergy : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Here EnergyType takes tag 1 and Amount takes tag 2. Amount 10 for the standard type is
    /// written as 0x10 0x0A, and the type is left out because it is the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"EnergyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(S.EnergyType.EnergyTypeStandard)]
    public EnergyType EnergyType {
      get { return _EnergyType; }
      set { _EnergyType = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Amount {
      get { return _Amount; }
      set { _Amount = value; }
    }

    private EnergyType _EnergyType = S.EnergyType.EnergyTypeStandard;
    private int _Amount = default(int);
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandDebugFullEnergy")]
  [global::System.Serializable]
  public partial class CommandDebugFullEnergy : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The default energy type is omitted just as in CommandEnergyBuyFull, so the two messages
    /// produce identical bytes for the same type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"EnergyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(S.EnergyType.EnergyTypeStandard)]
    public EnergyType EnergyType {
      get { return _EnergyType; }
      set { _EnergyType = value; }
    }

    private EnergyType _EnergyType = S.EnergyType.EnergyTypeStandard;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandSetActionActive")]
  [global::System.Serializable]
  public partial class CommandSetActionActive : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// ActionType is a varint enum at tag 1. Passing BattleActionType.Null writes nothing, and the
    /// reader gets Null back from the initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ActionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(BattleActionType.Null)]
    public BattleActionType ActionType {
      get { return _ActionType; }
      set { _ActionType = value; }
    }

    private BattleActionType _ActionType = BattleActionType.Null;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandSetGender")]
  [global::System.Serializable]
  public partial class CommandSetGender : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Gender is stored as the PlayerChar enum value at tag 1. PlayerChar.Man is the default, so
    /// choosing it writes no field, while any other value writes its integer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PlayerChar.Man)]
    public PlayerChar Gender {
      get { return _Gender; }
      set { _Gender = value; }
    }

    private PlayerChar _Gender = PlayerChar.Man;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandChangeCustomization")]
  [global::System.Serializable]
  public partial class CommandChangeCustomization : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Part, Id and Color are tags 1 to 3. When Part is CustomizationPartBody, only Id and Color
    /// can appear on the wire, and each appears only if it differs from its default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CustomizationPart.CustomizationPartBody)]
    public CustomizationPart Part {
      get { return _Part; }
      set { _Part = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Id {
      get { return _Id; }
      set { _Id = value; }
    }

    /// <summary>
    /// Color is carried as a string, not as a number. Whatever format the receiver expects is
    /// passed through as text.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Color", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Color {
      get { return _Color; }
      set { _Color = value; }
    }

    private CustomizationPart _Part = CustomizationPart.CustomizationPartBody;
    private string _Id = "";
    private string _Color = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandBuyProperty")]
  [global::System.Serializable]
  public partial class CommandBuyProperty : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// PropertyId is a single string at tag 1. It is omitted when equal to its default and restored
    /// from the initializer on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PropertyId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PropertyId {
      get { return _PropertyId; }
      set { _PropertyId = value; }
    }

    private string _PropertyId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandChangeWeapon")]
  [global::System.Serializable]
  public partial class CommandChangeWeapon : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// WeaponId follows the same tag 1 string pattern, so this message carries the same bytes as
    /// any other single-string command with the same value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"WeaponId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string WeaponId {
      get { return _WeaponId; }
      set { _WeaponId = value; }
    }

    private string _WeaponId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandResetCampaignStep")]
  [global::System.Serializable]
  public partial class CommandResetCampaignStep : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Tier is a varint enum at tag 1 that defaults to CampaignTierA, and Step is tag 2 defaulting
    /// to 0. Resetting step 0 of tier A therefore writes an empty message, and the reader rebuilds
    /// both values from the initializers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Tier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CampaignTier.CampaignTierA)]
    public CampaignTier Tier {
      get { return _Tier; }
      set { _Tier = value; }
    }

    /// <summary>
    /// Step is written without zigzag encoding, so each negative step costs ten bytes. Step 3
    /// becomes the bytes 0x10 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Step {
      get { return _Step; }
      set { _Step = value; }
    }

    private CampaignTier _Tier = CampaignTier.CampaignTierA;
    private int _Step = default(int);
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandWeaponUnlockNotification")]
  [global::System.Serializable]
  public partial class CommandWeaponUnlockNotification : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The property keeps the lowercase name that its Name string also uses. Only tag 1 matters on
    /// the wire, so the casing has no effect on the bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"weaponId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string weaponId {
      get { return _weaponId; }
      set { _weaponId = value; }
    }

    private string _weaponId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandMenuUnlockNotification")]
  [global::System.Serializable]
  public partial class CommandMenuUnlockNotification : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// menuId is tag 1 as a string, with the same default handling as weaponId above.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"menuId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string menuId {
      get { return _menuId; }
      set { _menuId = value; }
    }

    private string _menuId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandPvpPrizeNotification")]
  [global::System.Serializable]
  public partial class CommandPvpPrizeNotification : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// PvpTournamentStepId is tag 1 as a string. Its value is passed through as text without being
    /// parsed here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PvpTournamentStepId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PvpTournamentStepId {
      get { return _PvpTournamentStepId; }
      set { _PvpTournamentStepId = value; }
    }

    private string _PvpTournamentStepId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommanPvpUpdateTournament")]
  [global::System.Serializable]
  public partial class CommanPvpUpdateTournament : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This class declares no fields, so it exchanges no data of its own, only unknown fields kept
    /// in the extension object.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommanOpenNewStyle")]
  [global::System.Serializable]
  public partial class CommanOpenNewStyle : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// StyleId is tag 1 as a string, omitted when equal to its default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"StyleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string StyleId {
      get { return _StyleId; }
      set { _StyleId = value; }
    }

    private string _StyleId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandOpenNewBanner")]
  [global::System.Serializable]
  public partial class CommandOpenNewBanner : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// BannerId uses the same tag 1 string layout as StyleId, so the two messages' bytes are
    /// indistinguishable without their type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BannerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string BannerId {
      get { return _BannerId; }
      set { _BannerId = value; }
    }

    private string _BannerId = "";
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"CommandMkTowerNotification")]
  [global::System.Serializable]
  public partial class CommandMkTowerNotification : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// TowerMessage is a varint enum at tag 1 with TowerFinished as its default. A TowerFinished
    /// notification therefore serializes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TowerMessage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(S.TowerMessage.TowerFinished)]
    public TowerMessage TowerMessage {
      get { return _TowerMessage; }
      set { _TowerMessage = value; }
    }

    /// <summary>
    /// This initializer must stay equal to the DefaultValue above, or a TowerFinished value omitted
    /// by the writer would be read back as something else.
    /// </summary>
    private TowerMessage _TowerMessage = S.TowerMessage.TowerFinished;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion
}

#endregion Designer generated code
