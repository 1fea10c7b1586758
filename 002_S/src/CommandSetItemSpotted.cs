/*
 * Protobuf-net message that names one item by its string ItemId in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetItemSpotted")]
  public class CommandSetItemSpotted : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Matches its DefaultValue, so an unset id is omitted on write and restored to that same value
    /// when field 1 is missing.
    /// </summary>
    private string _ItemId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ItemId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ItemId
    {
      get { return _ItemId; }
      set { _ItemId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
