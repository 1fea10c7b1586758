/*
 * Defines a protobuf-net message holding a GameCenterUserId string as field 1 and keeping any
 * unknown fields for round-tripping.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandGameCenterLogin")]
  public class CommandGameCenterLogin : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _GameCenterUserId = "";
    /// <summary>
    /// IsRequired = false together with DefaultValue lets protobuf-net skip this field when it
    /// matches the default, which leaves the message body empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GameCenterUserId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string GameCenterUserId
    {
      get { return _GameCenterUserId; }
      set { _GameCenterUserId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
