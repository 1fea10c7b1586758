/*
 * Defines a protobuf-net message carrying one int, NewId, as field 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandOverrideUserId")]
  public class CommandOverrideUserId : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private int _NewId = default(int);
    /// <summary>
    /// TwosComplement writes a plain varint: NewId 0 is skipped as the default, 5 becomes the bytes
    /// 0x08 0x05, and any negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"NewId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
    public int NewId
    {
      get { return _NewId; }
      set { _NewId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
