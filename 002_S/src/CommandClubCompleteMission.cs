/*
 * Defines a protobuf-net message carrying a single MissionId string as field 1, plus a store for
 * unrecognized fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandClubCompleteMission")]
  public class CommandClubCompleteMission : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _MissionId = "";
    /// <summary>
    /// The string is sent length-prefixed as UTF-8 under tag byte 0x0A, and a value equal to the
    /// DefaultValue is left out entirely.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"MissionId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string MissionId
    {
      get { return _MissionId; }
      set { _MissionId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
