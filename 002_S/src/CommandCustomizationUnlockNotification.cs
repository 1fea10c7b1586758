/*
 * Defines a protobuf-net message with two repeated fields, a CustomizationPart list (field 1) and
 * a string list (field 2), both read-only collections that serialization fills in place.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandCustomizationUnlockNotification")]
  public class CommandCustomizationUnlockNotification : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private readonly List<CustomizationPart> _slot = new List<CustomizationPart>();
    /// <summary>
    /// Elements use the TwosComplement format, and each is written as a separate field 1 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<CustomizationPart> slot
    {
      get { return _slot; }
    }
  
    /// <summary>
    /// This list's length does not depend on slot, and nothing here keeps the two lists in step.
    /// </summary>
    private readonly List<string> _customizationId = new List<string>();
    [global::ProtoBuf.ProtoMember(2, Name=@"customizationId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<string> customizationId
    {
      get { return _customizationId; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
