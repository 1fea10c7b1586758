/*
 * Defines the messages exchanged with the server as protobuf-net contracts. A Request carries
 * optional sub-messages, each on its own field number from 1 to 11. The answer is a Response, with
 * a ResponseCode and a player id, plus a DataCollection with the serialized answer message. Every
 * message class keeps an extension object, so fields it does not declare are kept when a message
 * is read and written again. The wire identifies data by field number, not by property name, so
 * changing a number breaks reading of messages written with the old one.
 */
using System;
using ProtoBuf;

namespace S
{
  /// <summary>
  /// Result of a server call. Ok is 0, the proto default, so a Response without a code is Ok.
  /// </summary>
  [ProtoContract(Name=@"ResponseCode")]
  public enum ResponseCode
  {
    /// <summary>
    /// Only Value goes on the wire, so renaming a member changes nothing for the other side, while
    /// changing a Value changes what it reads.
    /// </summary>
    [ProtoEnum(Name=@"Ok", Value=0)]
    Ok = 0,
    [ProtoEnum(Name=@"NoResponse", Value=1)]
    NoResponse = 1,
    [ProtoEnum(Name=@"WrongVersion", Value=2)]
    WrongVersion = 2,
    [ProtoEnum(Name=@"HashCheckMismatch", Value=3)]
    HashCheckMismatch = 3
  }

  /// <summary>
  /// One call to the server: the client sets one of the request members below; the answer comes
  /// back as a Response and a DataCollection.
  /// </summary>
  [Serializable, ProtoContract(Name=@"Request")]
  public class Request : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Collects the fields this class does not declare when a message is read, so they can be
    /// written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Each request member defaults to null, and a null member is not written, so a Request on the
    /// wire carries only the members that were set.
    /// </summary>
    private InitRequest _InitRequest = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"InitRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public InitRequest InitRequest
    {
      get { return _InitRequest; }
      set { _InitRequest = value; }
    }
    private ReplaceStateRequest _ReplaceStateRequest = null;
    /// <summary>
    /// Field numbers 1 to 11 fix each member's place on the wire. A new member needs a number not
    /// used before in this message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ReplaceStateRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ReplaceStateRequest ReplaceStateRequest
    {
      get { return _ReplaceStateRequest; }
      set { _ReplaceStateRequest = value; }
    }
    private ResetRequest _ResetRequest = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ResetRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResetRequest ResetRequest
    {
      get { return _ResetRequest; }
      set { _ResetRequest = value; }
    }
    private SetPlayGamesIdRequest _SetPlayGamesIdRequest = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"SetPlayGamesIdRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SetPlayGamesIdRequest SetPlayGamesIdRequest
    {
      get { return _SetPlayGamesIdRequest; }
      set { _SetPlayGamesIdRequest = value; }
    }
    private GetProfileByFacebookIdRequest _GetProfileByFacebookIdRequest = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"GetProfileByFacebookIdRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public GetProfileByFacebookIdRequest GetProfileByFacebookIdRequest
    {
      get { return _GetProfileByFacebookIdRequest; }
      set { _GetProfileByFacebookIdRequest = value; }
    }
    private GetRandomUserIds _GetRandomUserIds = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"GetRandomUserIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public GetRandomUserIds GetRandomUserIds
    {
      get { return _GetRandomUserIds; }
      set { _GetRandomUserIds = value; }
    }
    private GetLeaderboardRequest _GetLeaderboard = null;
    /// <summary>
    /// The property and field name differ (GetLeaderboard against GetLeaderboardRequest), but only
    /// number 7 and the name given here describe the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"GetLeaderboard", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public GetLeaderboardRequest GetLeaderboard
    {
      get { return _GetLeaderboard; }
      set { _GetLeaderboard = value; }
    }
    private SendFeedback _SendFeedback = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SendFeedback", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SendFeedback SendFeedback
    {
      get { return _SendFeedback; }
      set { _SendFeedback = value; }
    }
    private AddPolicyLog _AddPolicyLog = null;
    /// <summary>
    /// AddPolicyLog, DeleteAccount, ResetRequest and GetLeaderboardRequest have no fields. Setting
    /// one of them to an empty instance is the whole request, and leaving it null sends nothing for
    /// it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"AddPolicyLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AddPolicyLog AddPolicyLog
    {
      get { return _AddPolicyLog; }
      set { _AddPolicyLog = value; }
    }
    private DeleteAccount _DeleteAccount = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"DeleteAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DeleteAccount DeleteAccount
    {
      get { return _DeleteAccount; }
      set { _DeleteAccount = value; }
    }
    private RegisterPayment _RegisterPayment = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"RegisterPayment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RegisterPayment RegisterPayment
    {
      get { return _RegisterPayment; }
      set { _RegisterPayment = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The outcome of one Request, and the id of the player it was made for.
  /// </summary>
  [Serializable, ProtoContract(Name=@"Response")]
  public class Response : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Starts as Ok, so a Response built without setting a code, or read without field 1, reports
    /// Ok.
    /// </summary>
    private ResponseCode _ResponseCode = ResponseCode.Ok;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ResponseCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ResponseCode.Ok)]
    public ResponseCode ResponseCode
    {
      get { return _ResponseCode; }
      set { _ResponseCode = value; }
    }
    /// <summary>
    /// Zero both when unset and when absent from the message, so a reader cannot tell the two
    /// apart.
    /// </summary>
    private int _PlayerId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The serialized answer of one Request; the caller deserializes Data as the answer message it
  /// expects (for example GetRandomUserIdsResponse).
  /// </summary>
  [Serializable, ProtoContract(Name=@"DataCollection")]
  public class DataCollection : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Null until set. A null array is not written, so an answer with no payload reads back with
    /// Data null, not as an empty array.
    /// </summary>
    private byte[] _Data = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] Data
    {
      get { return _Data; }
      set { _Data = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Sends the locally saved profile; the answer's Data is the profile the server holds.
  /// </summary>
  [Serializable, ProtoContract(Name=@"InitRequest")]
  public class InitRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The profile travels as opaque bytes in a message of its own. This contract does not parse
    /// it.
    /// </summary>
    private byte[] _State = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] State
    {
      get { return _State; }
      set { _State = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Makes the server keep the sent profile instead of its own.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ReplaceStateRequest")]
  public class ReplaceStateRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The same layout as InitRequest. The two are told apart by the Request member they sit in,
    /// field 1 or field 2.
    /// </summary>
    private byte[] _State = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] State
    {
      get { return _State; }
      set { _State = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Asks the server to drop the player's profile.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ResetRequest")]
  public class ResetRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Binds a Play Games id to the player; Forced rebinds an id already bound to another player.
  /// </summary>
  [Serializable, ProtoContract(Name=@"SetPlayGamesIdRequest")]
  public class SetPlayGamesIdRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Defaults to "" rather than null, so a request without field 1 reads as an empty id.
    /// </summary>
    private string _PlayGamesId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayGamesId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PlayGamesId
    {
      get { return _PlayGamesId; }
      set { _PlayGamesId = value; }
    }
    private bool _Forced = default(bool);
    /// <summary>
    /// False by default and left off the wire while false, so a request becomes forced only when
    /// the sender sets it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Forced", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool Forced
    {
      get { return _Forced; }
      set { _Forced = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Success is false when the id belongs to another player, whose id is then NewPlayerId.
  /// </summary>
  [Serializable, ProtoContract(Name=@"SetPlayGamesIdResponse")]
  public class SetPlayGamesIdResponse : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// False when absent, so an answer missing field 1 reads as a failure.
    /// </summary>
    private bool _Success = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool Success
    {
      get { return _Success; }
      set { _Success = value; }
    }
    private int _NewPlayerId = default(int);
    /// <summary>
    /// Zero when absent. It carries meaning only alongside a false Success.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"NewPlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int NewPlayerId
    {
      get { return _NewPlayerId; }
      set { _NewPlayerId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Asks for another player's profile by Facebook id or by player id.
  /// </summary>
  [Serializable, ProtoContract(Name=@"GetProfileByFacebookIdRequest")]
  public class GetProfileByFacebookIdRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An empty string is not written. A request with only PlayerId set carries field 2 alone.
    /// </summary>
    private string _FacebookId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FacebookId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string FacebookId
    {
      get { return _FacebookId; }
      set { _FacebookId = value; }
    }
    /// <summary>
    /// Zero is the unset value here, so a player id of 0 cannot be asked for through this field.
    /// </summary>
    private int _PlayerId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Profile is a serialized SportsmanState.
  /// </summary>
  [Serializable, ProtoContract(Name=@"GetProfileByFacebookIdResponse")]
  public class GetProfileByFacebookIdResponse : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Holds the id sent in the request, so an answer can be matched to the id it was asked for.
    /// </summary>
    private string _FacebookId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FacebookId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string FacebookId
    {
      get { return _FacebookId; }
      set { _FacebookId = value; }
    }
    private byte[] _Profile = null;
    /// <summary>
    /// Null when the message has no field 2, so a reader must check it before deserializing the
    /// profile.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Profile", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] Profile
    {
      get { return _Profile; }
      set { _Profile = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Asks for random opponents other than the listed players.
  /// </summary>
  [Serializable, ProtoContract(Name=@"GetRandomUserIds")]
  public class GetRandomUserIds : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The list is created once and has no setter, and protobuf-net adds to it when reading. An
    /// empty list writes nothing, so it has no DefaultValue.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _IgnorePlayerIds = new System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"IgnorePlayerIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<int> IgnorePlayerIds
    {
      get { return _IgnorePlayerIds; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The answer to GetRandomUserIds, read from DataCollection.Data. UserIds keeps the order the ids
  /// arrived in.
  /// </summary>
  [Serializable, ProtoContract(Name=@"GetRandomUserIdsResponse")]
  public class GetRandomUserIdsResponse : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private readonly System.Collections.Generic.List<int> _UserIds = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Never null. An answer without field 1 leaves it empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"UserIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<int> UserIds
    {
      get { return _UserIds; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Has no fields: setting Request.GetLeaderboard to an instance is the whole request.
  /// </summary>
  [Serializable, ProtoContract(Name=@"GetLeaderboardRequest")]
  public class GetLeaderboardRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The tower leaderboard: the top players, the asking player's own place, and the tower's state;
  /// TimeLeft is in ticks.
  /// </summary>
  [Serializable, ProtoContract(Name=@"LeaderboardResponse")]
  public class LeaderboardResponse : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Never null. It holds one row per top player in the order received, and is empty when field 1
    /// is absent.
    /// </summary>
    private readonly System.Collections.Generic.List<LeaderboardPlayerState> _TopStates = new System.Collections.Generic.List<LeaderboardPlayerState>();
    [global::ProtoBuf.ProtoMember(1, Name=@"TopStates", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<LeaderboardPlayerState> TopStates
    {
      get { return _TopStates; }
    }
    private LeaderboardPlayerState _PlayerState = null;
    /// <summary>
    /// Null when field 2 is absent, so code reading the player's own row must allow for that.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PlayerState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public LeaderboardPlayerState PlayerState
    {
      get { return _PlayerState; }
      set { _PlayerState = value; }
    }
    private bool _IsTowerFinished = default(bool);
    /// <summary>
    /// Both flags read false when absent, so an answer missing them shows no timer and an
    /// unfinished tower.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IsTowerFinished", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsTowerFinished
    {
      get { return _IsTowerFinished; }
      set { _IsTowerFinished = value; }
    }
    private bool _ShowTimer = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ShowTimer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ShowTimer
    {
      get { return _ShowTimer; }
      set { _ShowTimer = value; }
    }
    private long _TimeLeft = default(long);
    /// <summary>
    /// A long written as a plain varint. A value of 0, the default, is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"TimeLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long TimeLeft
    {
      get { return _TimeLeft; }
      set { _TimeLeft = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// One leaderboard row; LeaderboardIndex is the player's place.
  /// </summary>
  [Serializable, ProtoContract(Name=@"LeaderboardPlayerState")]
  public class LeaderboardPlayerState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Zero when absent, as with the other numeric fields of this row.
    /// </summary>
    private int _UserId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private string _Country = "";
    /// <summary>
    /// Country and Name default to "", so a row without them shows empty text, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Country", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Country
    {
      get { return _Country; }
      set { _Country = value; }
    }
    private long _LeaderboardPoints = default(long);
    /// <summary>
    /// A long, so point totals beyond the int range are carried without loss.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"LeaderboardPoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long LeaderboardPoints
    {
      get { return _LeaderboardPoints; }
      set { _LeaderboardPoints = value; }
    }
    private int _LeaderboardIndex = default(int);
    /// <summary>
    /// Zero is also the value when field 5 is absent, so a missing place and place 0 read the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"LeaderboardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LeaderboardIndex
    {
      get { return _LeaderboardIndex; }
      set { _LeaderboardIndex = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Carries the caption, description and email given by the player as three optional strings, each
  /// defaulting to "".
  /// </summary>
  [Serializable, ProtoContract(Name=@"SendFeedback")]
  public class SendFeedback : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _caption = "";
    /// <summary>
    /// The lower-case property names match the proto field names given in Name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"caption", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string caption
    {
      get { return _caption; }
      set { _caption = value; }
    }
    private string _description = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string description
    {
      get { return _description; }
      set { _description = value; }
    }
    private string _email = "";
    /// <summary>
    /// An empty email is not written, so a reader sees "" for feedback sent without one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string email
    {
      get { return _email; }
      set { _email = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Records on the server that the player accepted the privacy policy.
  /// </summary>
  [Serializable, ProtoContract(Name=@"AddPolicyLog")]
  public class AddPolicyLog : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Has no fields: setting Request.DeleteAccount to an instance is the whole request.
  /// </summary>
  [Serializable, ProtoContract(Name=@"DeleteAccount")]
  public class DeleteAccount : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Reports a purchase for the server's statistics; paymentAmountLocal is in paymentCurrency.
  /// </summary>
  [Serializable, ProtoContract(Name=@"RegisterPayment")]
  public class RegisterPayment : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _userName = "";
    /// <summary>
    /// Defaults to "", so a report without field 1 carries no user name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private float _paymentAmountLocal = default(float);
    /// <summary>
    /// FixedSize always writes four bytes. The amount is a float, so 4.99 is stored as the nearest
    /// float value, not exactly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"paymentAmountLocal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float paymentAmountLocal
    {
      get { return _paymentAmountLocal; }
      set { _paymentAmountLocal = value; }
    }
    private string _paymentCurrency = "";
    /// <summary>
    /// Pairs with paymentAmountLocal: the amount is read in this currency. It is "" when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"paymentCurrency", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string paymentCurrency
    {
      get { return _paymentCurrency; }
      set { _paymentCurrency = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
