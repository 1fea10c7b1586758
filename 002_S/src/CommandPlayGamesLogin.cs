/*
 * Defines a protobuf-net message holding a PlayGamesUserId string as field 1 and keeping fields it
 * does not recognize.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandPlayGamesLogin")]
  public class CommandPlayGamesLogin : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _PlayGamesUserId = "";
    /// <summary>
    /// The value is skipped on write when it equals its DefaultValue, and on read an absent field 1
    /// leaves the initializer value, so an omitted id and a default id look the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayGamesUserId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string PlayGamesUserId
    {
      get { return _PlayGamesUserId; }
      set { _PlayGamesUserId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
