/*
 * Holds the saved state of one quest as a protobuf-net contract with fields 1 to 4. An absent
 * field reads back as the default declared beside it. The extension object keeps any fields this
 * class does not declare, so they survive a read and a rewrite.
 */
using System;
using ProtoBuf;

namespace S
{
  /// <summary>
  /// One quest of the player's list: how far it is done, whether its revenue was taken, and when
  /// it was last completed (ticks), from which the client counts its cooldown.
  /// </summary>
  [Serializable, ProtoContract(Name=@"QuestState")]
  public class QuestState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Starts as the empty string rather than null, matching its DefaultValue, so a message without
    /// field 1 reads as "".
    /// </summary>
    private string _Id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _Completed = default(int);
    /// <summary>
    /// TwosComplement writes a plain varint, so a negative count costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Completed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Completed
    {
      get { return _Completed; }
      set { _Completed = value; }
    }
    private bool _RevenueUsed = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RevenueUsed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool RevenueUsed
    {
      get { return _RevenueUsed; }
      set { _RevenueUsed = value; }
    }
    private long _Timestamp = default(long);
    /// <summary>
    /// A zero timestamp is never written and reads back as 0, the same as a quest with no recorded
    /// completion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long Timestamp
    {
      get { return _Timestamp; }
      set { _Timestamp = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
