/*
 * Protobuf-net message carrying one menu identifier string in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetMenuVisited")]
  public class CommandSetMenuVisited : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Because the initializer equals the DefaultValue, an unset MenuId is skipped on write and
    /// comes back unchanged on read.
    /// </summary>
    private string _MenuId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"MenuId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string MenuId
    {
      get { return _MenuId; }
      set { _MenuId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
