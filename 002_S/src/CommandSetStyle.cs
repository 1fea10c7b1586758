/*
 * Defines a protobuf-net message carrying one StyleId string as field 1, plus an extension store
 * for unknown fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetStyle")]
  public class CommandSetStyle : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _StyleId = "";
    /// <summary>
    /// The value is written only when it differs from its DefaultValue; if field 1 is absent on
    /// read, the initializer value stays.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"StyleId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string StyleId
    {
      get { return _StyleId; }
      set { _StyleId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
