/*
 * Defines a protobuf-net message of four optional strings, Caption, Description, AAction and
 * BAction, on fields 1 to 4; each one is left out of the output while it equals its DefaultValue.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandMessgeBoxNotification")]
  public class CommandMessgeBoxNotification : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// All four strings are encoded the same way: a tag byte, a varint length and the UTF-8 bytes.
    /// Their tag bytes are 0x0A, 0x12, 0x1A and 0x22.
    /// </summary>
    private string _Caption = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Caption", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string Caption
    {
      get { return _Caption; }
      set { _Caption = value; }
    }
    private string _Description = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Description", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string Description
    {
      get { return _Description; }
      set { _Description = value; }
    }
    /// <summary>
    /// On the wire these values are identified by field number, not property name, so renaming
    /// AAction or BAction keeps compatibility while changing 3 or 4 breaks it.
    /// </summary>
    private string _AAction = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AAction", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string AAction
    {
      get { return _AAction; }
      set { _AAction = value; }
    }
    private string _BAction = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"BAction", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string BAction
    {
      get { return _BAction; }
      set { _BAction = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
