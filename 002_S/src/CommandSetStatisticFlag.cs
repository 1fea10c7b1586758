/*
 * Protobuf-net message carrying one integer Flag in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetStatisticFlag")]
  public class CommandSetStatisticFlag : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Zero is the default and is not sent. Other values are two's-complement varints, and any
    /// negative flag takes ten bytes.
    /// </summary>
    private int _Flag = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Flag
    {
      get { return _Flag; }
      set { _Flag = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
