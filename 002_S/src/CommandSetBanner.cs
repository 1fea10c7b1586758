/*
 * Defines a protobuf-net message carrying one BannerId string as field 1, plus storage for unknown
 * fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetBanner")]
  public class CommandSetBanner : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _BannerId = "";
    /// <summary>
    /// The value is left out of the output while it equals its DefaultValue, and a reader that sees
    /// no field 1 keeps the initializer value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BannerId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string BannerId
    {
      get { return _BannerId; }
      set { _BannerId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
