/*
 * Defines a protobuf-net message with a MissionId string (field 1) and a repeated list of
 * SportsmanState entries (field 2).
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandClubStartMission")]
  public class CommandClubStartMission : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _MissionId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"MissionId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string MissionId
    {
      get { return _MissionId; }
      set { _MissionId = value; }
    }
  
    /// <summary>
    /// The list is created once and has no setter, so protobuf-net appends entries it reads to this
    /// list, and callers add items instead of assigning a new list.
    /// </summary>
    private readonly List<SportsmanState> _Friends = new List<SportsmanState>();
    /// <summary>
    /// Each element is written as its own field 2 entry, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"Friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<SportsmanState> Friends
    {
      get { return _Friends; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
