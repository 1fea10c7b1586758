/*
 * Declares a protobuf-net message with no fields, so it serializes to zero bytes unless unknown
 * fields captured on read are written back.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandClaimDailyReward")]
  public class CommandClaimDailyReward : global::ProtoBuf.IExtensible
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
