/*
 * Declares an empty protobuf-net contract whose only state is the extension store, which
 * protobuf-net fills with any fields it reads but cannot map.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandClearOldLevelId")]
  public class CommandClearOldLevelId : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
