/*
 * Defines a protobuf-net message carrying a StyleId string as field 1, and keeps unknown fields
 * for round-tripping.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandStyleLevelUpNotification")]
  public class CommandStyleLevelUpNotification : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _StyleId = "";
    /// <summary>
    /// The string is written as tag 0x0A, a varint length and the UTF-8 bytes, and is skipped while
    /// it equals its DefaultValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"StyleId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string StyleId
    {
      get { return _StyleId; }
      set { _StyleId = value; }
    }

    #region IExtensible Members
    /// <summary>
    /// With createIfMissing true, the store is allocated on first use and the same store is
    /// returned on later calls.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
