/*
 * Holds the progress record of one campaign level as a protobuf-net message: two string ids,
 * several integer counters and an EventState. Tags are not contiguous (1, 5, 6, 9, 10, 11). Each
 * field is found on the wire by its tag alone, so existing tags must not be renumbered or reused
 * if stored or sent data is to keep decoding.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CampaignLevelState")]
  public class CampaignLevelState : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keeps wire fields that have no member here, for example under tags 2 to 4 or 7 to 8, so they
    /// are written back out on re-serialization rather than dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    private string _Id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private string _OldId = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"OldId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string OldId
    {
      get { return _OldId; }
      set { _OldId = value; }
    }
    private int _OldPrizeExp = default(int);
    /// <summary>
    /// Encoded as a plain two's-complement varint. Positive values are compact, but a negative
    /// value always takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"OldPrizeExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int OldPrizeExp
    {
      get { return _OldPrizeExp; }
      set { _OldPrizeExp = value; }
    }
    /// <summary>
    /// Starts as Locked, which matches its DefaultValue. A Locked level writes no field 9, and a
    /// message lacking field 9 decodes as Locked.
    /// </summary>
    private S.EventState _EventState = S.EventState.Locked;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"EventState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(S.EventState.Locked)]
    public S.EventState EventState
    {
      get { return _EventState; }
      set { _EventState = value; }
    }
    private int _CurrenLevel = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"CurrenLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CurrenLevel
    {
      get { return _CurrenLevel; }
      set { _CurrenLevel = value; }
    }
    /// <summary>
    /// As with the other ints here, a value of zero equals the default and is not written.
    /// </summary>
    private int _PassedCounter = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"PassedCounter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PassedCounter
    {
      get { return _PassedCounter; }
      set { _PassedCounter = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
