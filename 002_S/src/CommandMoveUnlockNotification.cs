/*
 * Defines a protobuf-net message carrying a slotName string (field 1) and an actionName string
 * (field 2), each optional.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandMoveUnlockNotification")]
  public class CommandMoveUnlockNotification : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _slotName = "";
    /// <summary>
    /// Each property is written only when it differs from its DefaultValue, so setting slotName
    /// alone produces a body with just the field 1 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"slotName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string slotName
    {
      get { return _slotName; }
      set { _slotName = value; }
    }
    /// <summary>
    /// A reader that finds no field 2 keeps the initializer value.
    /// </summary>
    private string _actionName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"actionName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string actionName
    {
      get { return _actionName; }
      set { _actionName = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
