/*
 * Protobuf-net message that carries one integer counter in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandRegisterSuperFastAttack")]
  public class CommandRegisterSuperFastAttack : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Defaults to zero, which matches the attribute, so a zero counter is left out of the output
    /// and restored as zero when decoded.
    /// </summary>
    private int _Counter = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Counter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Counter
    {
      get { return _Counter; }
      set { _Counter = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
