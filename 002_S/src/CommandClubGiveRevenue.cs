/*
 * Defines a protobuf-net message pairing a MissionId (field 1) with a RevenueId (field 2), each an
 * optional string.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandClubGiveRevenue")]
  public class CommandClubGiveRevenue : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _MissionId = "";
    /// <summary>
    /// Each string is written length-prefixed only when it differs from its DefaultValue, so a
    /// message with both strings at their defaults has an empty body.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"MissionId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string MissionId
    {
      get { return _MissionId; }
      set { _MissionId = value; }
    }
    private string _RevenueId = "";
    /// <summary>
    /// The tag byte is 0x12, from field 2 with the length-delimited wire type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"RevenueId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string RevenueId
    {
      get { return _RevenueId; }
      set { _RevenueId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
