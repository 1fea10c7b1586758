/*
 * Describes a battle action, its type and whether it is activated, as a protobuf-net message that
 * can be encoded to and decoded from the protobuf wire format.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"BattleActionState")]
  public class BattleActionState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Starts as BattleActionType.Null, the same value as the DefaultValue below. An unset type is
    /// therefore left out when serialized, and a message without field 1 decodes back to Null.
    /// </summary>
    private S.BattleActionType _Type = BattleActionType.Null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(BattleActionType.Null)]
    public S.BattleActionType Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    private bool _IsActivated = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"IsActivated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsActivated
    {
      get { return _IsActivated; }
      set { _IsActivated = value; }
    }
    /// <summary>
    /// Called by protobuf-net to store wire fields this class has no member for. With
    /// createIfMissing true, it creates the holder in extensionObject on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
