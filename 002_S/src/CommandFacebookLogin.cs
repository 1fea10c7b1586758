/*
 * Defines a protobuf-net message carrying one FacebookId string as field 1, alongside a store for
 * unknown fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandFacebookLogin")]
  public class CommandFacebookLogin : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _FacebookId = "";
    /// <summary>
    /// The string is written length-prefixed as UTF-8 only when it differs from its DefaultValue,
    /// and an absent field 1 leaves the initializer value in place.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FacebookId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string FacebookId
    {
      get { return _FacebookId; }
      set { _FacebookId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
