/*
 * Protobuf-net messages for a PvP tournament. PvpTournamentData holds a list of PvpPlayerData
 * entries, an int list of opponents, a remaining-fight count and a begin timestamp. Each
 * PvpPlayerData nests an EloPlayer holding a rating and a games-played count. SocialPlayer is a
 * separate message with icon and name strings. Every class implements IExtensible, so unknown
 * fields survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"PvpTournamentData")]
  public class PvpTournamentData : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Readonly with a getter only. Protobuf-net adds decoded entries to this existing list, so
    /// merging into an instance that already has players appends to them rather than replacing
    /// them. Each entry is written as its own length-delimited field-1 record.
    /// </summary>
    private readonly System.Collections.Generic.List<S.PvpPlayerData> _Players = new System.Collections.Generic.List<S.PvpPlayerData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"Players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<S.PvpPlayerData> Players
    {
      get { return _Players; }
    }
    
    /// <summary>
    /// Not marked IsPacked, so each int is written as a separate field-2 varint. Order and
    /// duplicates are kept exactly as they are in the list, and an empty list writes nothing.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _Opponents = new System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"Opponents", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<int> Opponents
    {
      get { return _Opponents; }
    }
  
    /// <summary>
    /// The zero default is omitted on write. A tournament with no fights left serializes without
    /// field 3 and reads back as zero.
    /// </summary>
    private int _FightsRemain = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"FightsRemain", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int FightsRemain
    {
      get { return _FightsRemain; }
      set { _FightsRemain = value; }
    }
    /// <summary>
    /// 64-bit two's-complement varint. A zero timestamp equals the default and is therefore absent
    /// from the encoded message.
    /// </summary>
    private long _BeginTimestamp = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"BeginTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long BeginTimestamp
    {
      get { return _BeginTimestamp; }
      set { _BeginTimestamp = value; }
    }
    /// <summary>
    /// Holds unknown tournament fields so they round-trip; created in extensionObject only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// One tournament participant: an integer UserId and an optional nested EloPlayer rating.
  /// </summary>
  [Serializable, ProtoContract(Name=@"PvpPlayerData")]
  public class PvpPlayerData : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private int _UserId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    /// <summary>
    /// A nested message that defaults to null. A null Rating is not written, and a decoded player
    /// without field 2 keeps Rating null, so readers must check it before use.
    /// </summary>
    private S.EloPlayer _Rating = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Rating", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S.EloPlayer Rating
    {
      get { return _Rating; }
      set { _Rating = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Protobuf-net message with three strings: Icon, FirstName and FamilyName. Each is left out when
  /// it equals its default.
  /// </summary>
  [Serializable, ProtoContract(Name=@"SocialPlayer")]
  public class SocialPlayer : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _Icon = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Icon
    {
      get { return _Icon; }
      set { _Icon = value; }
    }
    private string _FirstName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"FirstName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string FirstName
    {
      get { return _FirstName; }
      set { _FirstName = value; }
    }
    private string _FamilyName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"FamilyName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string FamilyName
    {
      get { return _FamilyName; }
      set { _FamilyName = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Rating record nested inside PvpPlayerData, holding an integer rating and a played-games count.
  /// </summary>
  [Serializable, ProtoContract(Name=@"EloPlayer")]
  public class EloPlayer : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Zero is the default and is not written. A fresh rating of zero with zero games therefore
    /// encodes as an empty message, though its presence as field 2 in PvpPlayerData still makes
    /// Rating non-null on decode.
    /// </summary>
    private int _Rating = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Rating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Rating
    {
      get { return _Rating; }
      set { _Rating = value; }
    }
    private int _PlayedGames = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PlayedGames", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayedGames
    {
      get { return _PlayedGames; }
      set { _PlayedGames = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
