/*
 * Holds an energy amount and the timestamp of the last spend as a protobuf-net message, so it can
 * be stored or sent and restored.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"EnergyState")]
  public class EnergyState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private int _Amount = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Amount
    {
      get { return _Amount; }
      set { _Amount = value; }
    }
    /// <summary>
    /// A 64-bit two's-complement varint. Zero is the default and is not written, so a record whose
    /// timestamp is zero carries only the Amount field, if that is nonzero.
    /// </summary>
    private long _LastSpentTimestamp = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"LastSpentTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long LastSpentTimestamp
    {
      get { return _LastSpentTimestamp; }
      set { _LastSpentTimestamp = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
