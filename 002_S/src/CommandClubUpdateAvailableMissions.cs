using System;
using ProtoBuf;

namespace S
{
  /// <summary>
  /// Field-less command; the type alone requests the update, with no parameters.
  /// </summary>
  [Serializable, ProtoContract(Name=@"CommandClubUpdateAvailableMissions")]
  public class CommandClubUpdateAvailableMissions : global::ProtoBuf.IExtensible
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
