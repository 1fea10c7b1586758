/*
 * Declares a protobuf-net contract with no declared members, so serialization writes only fields
 * previously captured in the extension store.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandClubRemoveMissionsWithFriends")]
  public class CommandClubRemoveMissionsWithFriends : global::ProtoBuf.IExtensible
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
